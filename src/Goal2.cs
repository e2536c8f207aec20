/*
 * Reports a ball entering this trigger to the object named GameManager2, using the two flags to
 * pick which player loses a life.
 */
using UnityEngine;
public class Goal2 : MonoBehaviour
{

    
    public bool isPlayer1Goal = false;
    public bool isPlayer2Goal = false;


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Ball"))
        {
          // If both flags are set, the player 2 branch wins.
          if(isPlayer2Goal){
            Debug.Log("Player 2 loses a life");
            GameObject.Find("GameManager2").GetComponent<GameManager2>().Player1Scored();
          }
          
            else if(isPlayer1Goal){
                Debug.Log("Player 1 loses a life");
                GameObject.Find("GameManager2").GetComponent<GameManager2>().Player2Scored();
            }
        }
    }
    
}
