/*
 * Runs a pause overlay that freezes time while open and routes restart, main-menu and
 * return-to-town requests through one confirmation panel. Each request stores a code in
 * SelectedOption and sets the warning text; Confirm then loads the matching scene, and Decline
 * returns to the menu panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour 
{

	//Text displays
	public Text PlayerName;
	public Text QuitWarning;
	//Activators
	public GameObject Activator;
	public GameObject MenuActivator;
	public GameObject ConfirmActivator;
	//Options Menu
	public bool MenuActive;
	public bool SubMenuActive;
	//Outside Script In Case Home Is in Scene.
	public LoadScene loader;
	public GameObject WorldMapParent;

	//Variables
	private int SelectedOption;
	private void Awake()
	{
        // The name line is set only when a player name exists; otherwise the label keeps its text.
        if (GameInformation.PlayerName != string.Empty && (GameInformation.PlayerName != null)) 
		{
			PlayerName.text = "Playing as: " + GameInformation.PlayerName;
		}
		Activator.gameObject.SetActive (false);
		ConfirmActivator.gameObject.SetActive (false);
		MenuActive = false;
		SubMenuActive = false;
	}
	public void ActivatePauseMenu()
	{
		Activator.gameObject.SetActive (true);
		MenuActive = true;
		// A time scale of 0 halts deltaTime-driven movement until ResumeGame restores it to 1.
		Time.timeScale = 0;
	}

	public void ResumeGame()
	{
		Activator.gameObject.SetActive (false);
		MenuActive = false;
		Time.timeScale = 1;
	}

	public void RestartLevel()
	{
		SelectedOption = 1;
		QuitWarning.text = "Are you sure you want to restart the level and lose all unsaved progress?";
		MenuActivator.gameObject.SetActive (false);
		ConfirmActivator.gameObject.SetActive (true);
		SubMenuActive = true;
	}

	public void LoadMainMenu()
	{
		SelectedOption = 2;
		QuitWarning.text = "Are you sure you want to leave the game and lose all unsaved progress?";
		MenuActivator.gameObject.SetActive (false);
		ConfirmActivator.gameObject.SetActive (true);
		SubMenuActive = true;
	}

	public void ReturnToTown()
	{
		SelectedOption = 3;
		QuitWarning.text = "Are you sure you want to return to town and lose all unsaved progress?";
		MenuActivator.gameObject.SetActive (false);
		ConfirmActivator.gameObject.SetActive (true);
		SubMenuActive	= true;

	}

	public void Confirm()
	{
		// 1 reloads the active scene, 2 goes to MainMenu and clears the cached game information,
		// and 3 loads HomeInstance; any other value does nothing.
		if (SelectedOption == 1) 
		{
			loader.StartLoadingRemote (SceneManager.GetActiveScene().name);
		} 
		else if (SelectedOption == 2) 
		{
			loader.StartLoadingRemote ("MainMenu");
			GameInformation.ClearInformationCache ();
		} 
		else if (SelectedOption == 3) 
		{
			loader.StartLoadingRemote ("HomeInstance");
		}
	}

	public void Decline()
	{
		ConfirmActivator.gameObject.SetActive (false);
		MenuActivator.gameObject.SetActive (true);
		// Only clears the sub-menu flag; MenuActive stays true because the pause panel remains
		// open.
		SubMenuActive = false;
	}
}
