/*
 * Drives the main menu by toggling panel GameObjects and routing through the new-game and load
 * flows. Awake scans the save slots into Load.Scan1..3, which label and enable the load and
 * new-game slot buttons. A new game runs name entry, slot choice (NewSave), then Load1..3 with
 * NewGame set, then difficulty and weapon, and finally the Tutorial scene; loading an existing
 * save goes straight to HomeInstance. GameInformation.LoadedSave carries the chosen slot between
 * these steps and prefixes the per-slot PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour 
{
	//Menu Activators
	public GameObject MenuActivator;
	public GameObject SaveMenuActivator;
	public GameObject QuitConfirmMenuActivator;
	public GameObject OptionsMenuActivator;
	public GameObject NewGameMenuActivator;
	public GameObject SlotSelectorActivator;
	public GameObject CreditsActivator;
	public GameObject DifficultyActivator;
	public GameObject WeaponActivator;

	//Button activation
	public GameObject CreditsButton;

	//Outside Scripts
	public OptionsMenu OptionsMenuScript;
	public LoadScene loader;

	//Buttons
	public Button _Load1;
	public Button _Load2;
	public Button _Load3;
	public Button _NewGameSlot1;
	public Button _NewGameSlot2;
	public Button _NewGameSlot3;
	public Button ValidChecker;

	//Text displays
	public InputField Input;
	public string input;
	/// <summary>
	/// While true, Update enables ValidChecker only when the name field holds text;
	/// ActivateNewGameMenu sets it.
	/// </summary>
	public bool ValidCheckerActive;
	/// <summary>
	/// Set by NewSave so that Load1..3 open difficulty selection instead of loading HomeInstance.
	/// </summary>
	private bool NewGame;


	//An unfortunate workaround due to scene loading.
	void Awake () 
	{
		//Initial Activator Setup.
		MenuActivator.SetActive (true);
		SaveMenuActivator.SetActive (false);
		QuitConfirmMenuActivator.SetActive (false);
		OptionsMenuActivator.SetActive (false);
		SlotSelectorActivator.SetActive (false);
		NewGameMenuActivator.SetActive (false);
		CreditsActivator.SetActive (false);
		DifficultyActivator.SetActive (false);
		WeaponActivator.SetActive (false);

		// Scanned here so the slot names exist before any load or slot-selector panel is opened.
		Load.ScanForSaveGames ();
	}

	void Start () 
	{
		// GetInt yields 0 for a missing key, so only a first run calls FirstStart, which stores 1.
		if (PlayerPrefs.GetInt ("FIRSTSTART") != 1) 
		{
			FirstStart ();
		}
		NewGame = false;
	}

	public void Update()
	{
		if (ValidCheckerActive == true) 
		{
			if (Input.text != string.Empty) 
			{
				ValidChecker.interactable = true;
			} 
			else 
			{
				ValidChecker.interactable = false;
			}
		} 
	}


//Initializing game for the first time.
	void FirstStart()
	{
		// These defaults are what OptionsMenu.LoadOptionsMenu reads back when the options panel
		// opens.
		PlayerPrefs.SetInt ("FIRSTSTART", 1);

		//GameOptions load on startup.
		PlayerPrefs.SetInt ("CONTROLOPACITY", 170);
		PlayerPrefs.SetInt ("CAMERAMODE", 0);
		PlayerPrefs.SetInt ("ARENASOUND", 1);
		Debug.LogError ("Initialization Complete");
	}


//Credits

	public void OpenCredits()
	{
		MenuActivator.SetActive (false);
		CreditsActivator.SetActive (true);
		CreditsButton.SetActive (false);
	}

	public void CloseCredits()
	{
		MenuActivator.SetActive (true);
		CreditsActivator.SetActive (false);
		CreditsButton.SetActive (true);
	}

//Options
	public void OpenOptionsMenu()
	{
		MenuActivator.gameObject.SetActive (false);
		OptionsMenuActivator.gameObject.SetActive (true);
		CreditsButton.SetActive (false);
		OptionsMenuScript.LoadOptionsMenu ();
	}

//Back
	public void CloseOptionsMenu()
	{
		MenuActivator.gameObject.SetActive (true);
		SaveMenuActivator.gameObject.SetActive (false);
		QuitConfirmMenuActivator.gameObject.SetActive (false);
		OptionsMenuActivator.gameObject.SetActive (false);
		CreditsButton.SetActive (true);


	}
	/// <summary>
	/// True shows the new-game panel and hides the main panel and credits button; false reverses
	/// both, and the name check follows the same flag.
	/// </summary>
	public void ActivateNewGameMenu(bool action)
	{
		MenuActivator.gameObject.SetActive (!action);
		CreditsButton.SetActive (!action);
		NewGameMenuActivator.gameObject.SetActive (action);
		ValidCheckerActive = action;
	}

	public void ActivateSlotSelectorMenu(bool action)
	{
		NewGameMenuActivator.gameObject.SetActive (!action);
		SlotSelectorActivator.gameObject.SetActive (action);
		// Relabels the slot buttons; slots with no scanned save keep their current label.
		LoadSaveSlotSelector ();
	}

	public void LoadSaveSlotSelector()
	{

		if (Load.Scan1 != string.Empty) {
			_NewGameSlot1.GetComponentInChildren<Text> ().text = Load.Scan1;
		}
		if (Load.Scan2 != string.Empty) {
			_NewGameSlot2.GetComponentInChildren<Text> ().text = Load.Scan2;
		}
		if (Load.Scan3 != string.Empty) {
			_NewGameSlot3.GetComponentInChildren<Text> ().text = Load.Scan3;
		}
	}

	/// <summary>
	/// Stores the typed name under the slot's key (slot 2 writes 2PLAYERNAME), creates that save,
	/// then loads it with NewGame set; slots other than 1-3 do nothing.
	/// </summary>
	public void NewSave(int slot)
	{
		if (slot == 1) 
		{
			PlayerPrefs.SetString ("1PLAYERNAME", Input.text);
			NewGame = true;
			Save.NewSaveOne ();
			Load1 ();
		}
		else if (slot == 2) 
		{
			PlayerPrefs.SetString ("2PLAYERNAME", Input.text);
			NewGame = true;
			Save.NewSaveTwo ();
			Load2 ();
		} 
		else if (slot == 3) 
		{
			PlayerPrefs.SetString ("3PLAYERNAME", Input.text);
			NewGame = true;
			Save.NewSaveThree ();
			Load3 ();
		}
	}

	public void SelectDifficulty(string difficulty)
	{
		// The key is prefixed with the slot number, so slot 3 stores under 3DIFFICULTY.
		PlayerPrefs.SetString ( GameInformation.LoadedSave.ToString () + "DIFFICULTY", difficulty);
		DifficultyActivator.SetActive (false);
		WeaponActivator.SetActive (true);
	}

public void SelectWeaponAndStart(string weapon)
{


	// Marks the starter weapon owned and active; a letter other than S, A or D still saves and
	// starts with no weapon changed.
	if (weapon == "S") 
		{
	GameInformation.S1 = true;
	GameInformation.ActiveWeapon = "S1";
		}
	else if (weapon == "A") 
		{
	GameInformation.A1 = true;
	GameInformation.ActiveWeapon = "A1";
		}
	else if (weapon == "D") 
		{
	GameInformation.D1 = true;
	GameInformation.ActiveWeapon = "D1";
		}
		if (GameInformation.LoadedSave == 1) 
		{
			Save.SavePlayerOne();
		}
		else if (GameInformation.LoadedSave == 2) 
		{
			Save.SavePlayerTwo();
		}
		else if (GameInformation.LoadedSave == 3) 
		{
			Save.SavePlayerThree();
		}

	// Saving comes first, so the chosen weapon is in the slot before the Tutorial scene loads.
	loader.StartLoadingRemote ("Tutorial");
}

//Load Game
	public void LoadGame()
	{
		MenuActivator.gameObject.SetActive (false);
		CreditsButton.SetActive (false);
		SaveMenuActivator.gameObject.SetActive (true);
		// All three start disabled; only slots with a scanned save are relabeled and enabled, so
		// empty slots can't be picked.
		_Load1.interactable = false;
		_Load2.interactable = false;
		_Load3.interactable = false;

		if (Load.Scan1 != string.Empty) 
		{
			_Load1.GetComponentInChildren<Text> ().text = Load.Scan1;
			_Load1.interactable = true;
		}
		if (Load.Scan2 != string.Empty) 
		{
			_Load2.GetComponentInChildren<Text> ().text = Load.Scan2;
			_Load2.interactable = true;
		}
		if (Load.Scan3 != string.Empty) 
		{
			_Load3.GetComponentInChildren<Text> ().text = Load.Scan3;
			_Load3.interactable = true;
		}
	}

	/// <summary>
	/// Loads slot 1, records it as LoadedSave and builds the information cache, then either
	/// continues new-game setup or enters HomeInstance, depending on NewGame.
	/// </summary>
	public void Load1()
	{
		Load.LoadPlayerOne ();
		GameInformation.LoadedSave = 1;
		GameInformation.CreateInformationCache ();
		if (NewGame == true) 
		{
			SlotSelectorActivator.SetActive (false);
			DifficultyActivator.SetActive (true);
		} 
		else 
		{
			loader.StartLoadingRemote ("HomeInstance");
		}
	}

	/// <summary>
	/// Same flow as Load1, for slot 2.
	/// </summary>
	public void Load2()
	{
		Load.LoadPlayerTwo ();
		GameInformation.LoadedSave = 2;
		GameInformation.CreateInformationCache ();
		if (NewGame == true) 
		{
			SlotSelectorActivator.SetActive (false);
			DifficultyActivator.SetActive (true);
		} 
		else 
		{
			loader.StartLoadingRemote ("HomeInstance");
		}
	}

	/// <summary>
	/// Same flow as Load1, for slot 3.
	/// </summary>
	public void Load3()
	{
		Load.LoadPlayerThree ();
		GameInformation.LoadedSave = 3;
		GameInformation.CreateInformationCache ();
		if (NewGame == true) 
		{
			SlotSelectorActivator.SetActive (false);
			DifficultyActivator.SetActive (true);
		} 
		else 
		{
			loader.StartLoadingRemote ("HomeInstance");
		}
	}

	public void LoadCancel()
	{
		MenuActivator.gameObject.SetActive (true);
		CreditsButton.SetActive (true);
		SaveMenuActivator.gameObject.SetActive (false);
	}

//Quit
	public void QuitGame()
	{
		MenuActivator.gameObject.SetActive (false);
		CreditsButton.SetActive (false);
		// Quitting goes through a confirmation panel; QuitYes and QuitNo act on its answer.
		QuitConfirmMenuActivator.gameObject.SetActive (true);
	}

	public void QuitYes()
	{
		// Application.Quit is ignored when running in the Unity editor.
		Application.Quit ();
	}

	public void QuitNo()
	{
		MenuActivator.gameObject.SetActive (true);
		CreditsButton.SetActive (true);
		QuitConfirmMenuActivator.gameObject.SetActive (false);
	}
}
