/*
 * Keeps a lives count for each player in an array set in the inspector, lowers it when a goal
 * reports a hit, shows it in that player's text, and relaunches the ball. Each frame it stops time
 * and shows the lost panel for any player whose label reads "0"; key 1 quits.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour
{
    [System.Serializable]
    public struct PlayerData{
    public GameObject Lost;
    public GameObject Player;
    public GameObject Goal;
    public GameObject Text;
    public int Score;
    }

    public PlayerData[] playerDatas;
    public GameObject ReturnMenuButton;
    [Header("Ball")]
    public GameObject ball;

    private void Start()
    {
        foreach(var playerData in playerDatas){
            playerData.Lost.SetActive(false);
            
        }
    }
    /// <summary>
    /// playerindex is 1-based, so index 1 maps to playerDatas[0]; anything outside 1..Length is
    /// logged and ignored.
    /// </summary>
    public void PlayerScored(int playerindex)
    {
        if(playerindex < 1 || playerindex > playerDatas.Length){
            Debug.LogError("Player index not defined");
            return;
        }
        playerDatas[playerindex-1].Score -=1;
        playerDatas[playerindex-1].Text.GetComponent<TextMeshProUGUI>().text = playerDatas[playerindex-1].Score.ToString();
        ResetPosition();
    }


    private void ResetPosition()
    {
        ball.GetComponent<Ball>().Reset();
    }

    public void ReturnMenu()
    {
      SceneManager.LoadScene(0);
    }

    public void Update()
    {
      if (Input.GetKey(KeyCode.Alpha1))
      {
        Application.Quit();
      }

      foreach(var playerData in playerDatas){
          // This compares the shown text rather than Score, so the panel appears once the label
          // reads exactly "0".
          if(playerData.Text.GetComponent<TextMeshProUGUI>().text =="0"){
              Time.timeScale = 0f;
              playerData.Lost.SetActive(true);
              ReturnMenuButton.SetActive(true);
          }
      }
    }



}
