/*
 * Freezes time when the menu starts and unfreezes it when a game scene (2, 3 or 4) is picked; the
 * settings and home buttons load scenes 1 and 0 without changing the time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MainMenu : MonoBehaviour
{
    public void Start()
    {
        Time.timeScale = 0f;
    }
    public void LoadGame2()
    {
        SceneManager.LoadScene(2);
        // The time scale is global and carries into the newly loaded scene.
        Time.timeScale = 1f;
    }
    
    public void LoadGame3()
    {
        SceneManager.LoadScene(3);
        Time.timeScale = 1f;
    }
    
    public void LoadGame4()
    {
          SceneManager.LoadScene(4);
        Time.timeScale = 1f;
    }

    public void OpenSettings()
    {
       SceneManager.LoadScene(1);  
    }

    public void HomeScreen()
    {
       SceneManager.LoadScene(0);  
    }
}
