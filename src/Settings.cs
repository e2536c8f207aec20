/*
 * Switches the settings scene between its main view and the keybinds or credits panels by toggling
 * which back button is shown; ReturnMainMenu loads scene 0 and Exit quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour
{
  public GameObject KeybindsScreen;
  public GameObject CreditsScreen;
  public GameObject ReturnToSettings;
  public GameObject ReturnMainMenuButton;

  public void Start()
  {
    KeybindsScreen.SetActive(false);
    CreditsScreen.SetActive(false);
    ReturnToSettings.SetActive(false);
    ReturnMainMenuButton.SetActive(true);
  }

  public void Keybinds()
  {
    KeybindsScreen.SetActive(true);
    ReturnMainMenuButton.SetActive(false);
    ReturnToSettings.SetActive(true);
  }
  public void Exit()
  {
    Application.Quit();
  }

  public void ReturnMainMenu()
  {
    SceneManager.LoadScene(0);
  }

  public void Credits()
  {
    CreditsScreen.SetActive(true);
    ReturnMainMenuButton.SetActive(false);
    ReturnToSettings.SetActive(true);
  }

  /// <summary>
  /// This hides both panels, whichever one was open, so it serves as the back action for keybinds
  /// and credits alike.
  /// </summary>
  public void ReturnSettings()
  { 
    KeybindsScreen.SetActive(false);
    CreditsScreen.SetActive(false);
    ReturnToSettings.SetActive(false);
    ReturnMainMenuButton.SetActive(true);
  }
}
