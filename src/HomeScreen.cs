/*
 * Drives the home scene's menus: Awake hides the info, safety, contract and return panels before
 * the first frame, Pong loads scene 1, Exit quits, and PELLERENInfo swaps the home menu for the
 * info panel and its buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeScreen : MonoBehaviour
{
    public GameObject HomeScreenMenu;
    public GameObject InfoMenu;
    public GameObject SafetyRules;
    public GameObject Contract;
    public GameObject SafetyButton;
    public GameObject ContractButton;
    public GameObject ReturnToMainMenuButton;



    private void Awake()
    {
      InfoMenu.SetActive(false);
      SafetyRules.SetActive(false);
      Contract.SetActive(false);
      ReturnToMainMenuButton.SetActive(false);
    }


    private void Update()
    {
      
    }

    public void Pong()
    {
      SceneManager.LoadScene(1);
    }


    public void Exit()
    {
      Application.Quit();
    }


    /// <summary>
    /// The safety and contract panels stay hidden here; only their buttons are shown.
    /// </summary>
    public void PELLERENInfo()
    {
      HomeScreenMenu.SetActive(false);
      InfoMenu.SetActive(true);
      SafetyButton.SetActive(true);
      ContractButton.SetActive(true);
      ReturnToMainMenuButton.SetActive(true);
    }
}
