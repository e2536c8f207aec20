/*
 * Moves a ball diagonally at a set speed, restarts it from its spawn point when Reset is called,
 * and reads keys each frame to pause, resume or change the speed. Start stores the spawn point
 * before the first launch, so Reset always returns there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ball : MonoBehaviour
{
    public float speed;
    public Rigidbody2D rb;
    public Vector3 startPosition;
    public GameObject PauseMenu;
    public GameObject ReturnMenuButton;

    private void Start()
    {
        startPosition = transform.position;
        Launch();
        PauseMenu.SetActive(false);
        ReturnMenuButton.SetActive(false);

    }

    public void Reset()
    {
        rb.velocity = Vector2.zero;
        transform.position = startPosition;
        Launch();
    }

    public void ReturnMenu()
    {
      SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Each axis gets -1 or 1 from Random.Range(0,2), whose upper bound is exclusive, so with speed
    /// 5 the velocity is one of (±5, ±5).
    /// </summary>
    void Launch()
    {
        float x = Random.Range(0,2) == 0 ? -1f : 1f;
        float y = Random.Range(0,2) == 0 ? -1 : 1;
        rb.velocity = new Vector2(speed * x, speed * y);
    }

    public void Update()
    {
      if (Input.GetKey(KeyCode.P))
      {
        Time.timeScale = 0f;
        PauseMenu.SetActive(true);
        ReturnMenuButton.SetActive(true);
      }
      // Escape is checked after P, so holding both keys in the same frame leaves the game running.
      if (Input.GetKey(KeyCode.Escape))
      {
         Time.timeScale = 1f;
         PauseMenu.SetActive(false);
         ReturnMenuButton.SetActive(false);
      }
      // A new speed only takes effect at the next Launch, not on the ball in flight; if several
      // keys are held, the last matching check wins, so holding 9 and 3 gives 5.
      if(Input.GetKey(KeyCode.Alpha9))
      {
        speed = 50;
      }
      if(Input.GetKey(KeyCode.Alpha8))
      {
        speed = 25;
      }
      if(Input.GetKey(KeyCode.Alpha7))
      {
        speed = 15;
      }
      if(Input.GetKey(KeyCode.Alpha6))
      {
        speed = 13;
      }
      if(Input.GetKey(KeyCode.Alpha5))
      {
        speed = 10;
      }
      if(Input.GetKey(KeyCode.Alpha4))
      {
        speed = 8;
      }
      if(Input.GetKey(KeyCode.Alpha3))
      {
        speed = 5;
      }
    }
}
