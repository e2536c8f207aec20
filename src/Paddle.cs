/*
 * Moves a paddle each frame from one input axis chosen by the player flags: players 1 and 2 slide
 * vertically and players 3 and 4 horizontally, with the other velocity component left as it was.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Paddle : MonoBehaviour
{
    public float speed = 5f;
    public bool isPlayer1 = false;
    public bool isPlayer2 = false;
    public bool isPlayer3 = false;
    public bool isPlayer4 = false;
    public Rigidbody2D rb;
    public Vector3 startPosition;
    private float movement;
    private float movement2;


    void Start()
    {

    }

    void Update()
    {
        // The flags are checked in order and the first true one wins; with none set, the paddle is
        // not driven. GetAxisRaw gives -1, 0 or 1 for key bindings, so a speed of 5 yields ±5 or
        // 0.
        if (isPlayer1)
        {
            movement = Input.GetAxisRaw("Vertical");
            rb.velocity = new Vector2(rb.velocity.x, movement * speed);
        }
        else if (isPlayer2)
        {
            movement = Input.GetAxisRaw("Vertical2");
            rb.velocity = new Vector2(rb.velocity.x, movement * speed);
        }
        else if (isPlayer3)
        {
            movement2 = Input.GetAxisRaw("hor1");
            rb.velocity = new Vector2(movement2 * speed, rb.velocity.y);
        }
        else if (isPlayer4)
        {
            movement2 = Input.GetAxisRaw("hor2");
            rb.velocity = new Vector2(movement2 * speed, rb.velocity.y);
        }
        

    }

}
