/*
 * Reports a ball entering this trigger to the object named GameManager and passes this goal's
 * 1-based player index.
 */
using UnityEngine;
public class Goal : MonoBehaviour
{
    public int PlayerGoalIndex;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Ball"))
        {
            Debug.Log("Player " + PlayerGoalIndex.ToString()  + " loses a life");
            GameObject.Find("GameManager").GetComponent<GameManager>().PlayerScored(PlayerGoalIndex);
        }
    }
}
