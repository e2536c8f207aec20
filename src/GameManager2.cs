/*
 * Runs a two-player version of the lives logic with fixed fields: each player starts at 25, and a
 * goal against a player lowers that player's count, updates their label and relaunches the ball.
 * Each frame, a label reading "0" freezes time and shows that player's lost panel with the return
 * button; key 1 quits.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
public class GameManager2 : MonoBehaviour
{
    private int Player1Score = 25;
    private int Player2Score = 25;
    public GameObject ReturnMenuButton;
    public GameObject Lost1;
    public GameObject Lost2;
    [Header("Ball")]
    public GameObject ball;

    [Header("Player 1")]
    public GameObject player1Paddle;

    public GameObject player1Goal;


    [Header("Player 2")]
    public GameObject player2Paddle;

    public GameObject player2Goal;


    [Header("Score UI")]
    public GameObject Player1Text;
    public GameObject Player2Text;

    private void Start()
    {
     
      Lost1.SetActive(false);
      Lost2.SetActive(false);
    }
    /// <summary>
    /// This is called when the ball enters player 2's goal, so it is player 2's count that drops,
    /// for example from 25 to 24.
    /// </summary>
    public void Player1Scored()
    {
        Player2Score -= 1;
        Player2Text.GetComponent<TextMeshProUGUI>().text = Player2Score.ToString();
        ResetPosition();
    }

    public void Player2Scored()
    {
        Player1Score -= 1;
        Player1Text.GetComponent<TextMeshProUGUI>().text = Player1Score.ToString();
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

      // Player 2 is checked first, and the else means only one lost panel is shown in a frame.
      if (Player2Text.GetComponent<TextMeshProUGUI>().text == "0")
      {
        Time.timeScale = 0f;
        Lost2.SetActive(true);
        ReturnMenuButton.SetActive(true);
      }

      else if (Player1Text.GetComponent<TextMeshProUGUI>().text == "0")
      {
        Time.timeScale = 0f;
        Lost1.SetActive(true);
        ReturnMenuButton.SetActive(true);
      }
    }
}
