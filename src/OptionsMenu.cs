/*
 * Shows and edits game options: the quality level through QualitySettings, plus camera mode,
 * control opacity and arena sound stored in PlayerPrefs. LoadOptionsMenu must run when the panel
 * opens to pull the saved values into the controls; each change handler writes its value back
 * immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour {


	public int QualityLevel;
	public string QualityLevelName;

	public Text QualityDisplay;

	public Button QIncrease;

	public Button QDecrease;

	public Button MIncrease;
	public Button MDecrease;

	public Text ModeDisplay;

	public Slider Opacity;

	private int opacity;
	private int cameramode;

	public Toggle Arena;

	private float volume;

	//Loads the previous values of options.
	//Loads values setup in MainMenu.cs
	public void LoadOptionsMenu()
	{
		//GameOptions Loaded From PlayerPrefs.
		UpdateQualityLevel ();
		// These keys are seeded by MainMenu.FirstStart; before that, GetInt returns 0.
		opacity = PlayerPrefs.GetInt ("CONTROLOPACITY");
		cameramode = PlayerPrefs.GetInt ("CAMERAMODE");

		UpdateCameraMode ();

		Opacity.value = opacity;

		if (PlayerPrefs.GetInt ("ARENASOUND") == 1) 
		{
			Arena.isOn = true;
		} 
		else 
		{
			Arena.isOn = false;
		}

	}
	//Toggled new value of sound.
	public void Toggle() 
	{
		if (Arena.isOn == true) 
		{
			PlayerPrefs.SetInt ("ARENASOUND", 1);
		}
		else 
		{
			PlayerPrefs.SetInt ("ARENASOUND", 0);
		}
	}


	public void UpdateQualityLevel()
	{
		QualityLevel = QualitySettings.GetQualityLevel ();

		// Buttons change only at the ends: 0 disables decrease and 1 re-enables it, 4 re-enables
		// increase and 5 disables it, so stepping from 5 to 4 turns increase back on.
		switch (QualityLevel) {

		case 0:
			QualityLevelName = "Very Low";
			QDecrease.interactable = false;
			break;
		case 1:
			QualityLevelName = "Low";
			QDecrease.interactable = true;
			break;
		case 2:
			QualityLevelName = "Medium";
			break;
		case 3:
			QualityLevelName = "High";
			break;
		case 4:
			QualityLevelName = "Very High";
			QIncrease.interactable = true;
			break;
		case 5:

			QualityLevelName = "Ultra";
			QIncrease.interactable = false;
			break;
		}
		QualityDisplay.text = QualityLevelName;
	}

	public void IncreaseQuality()
	{
		QualitySettings.IncreaseLevel ();
		UpdateQualityLevel ();
	}

	public void DecreaseQuality()
	{
		QualitySettings.DecreaseLevel ();
		UpdateQualityLevel ();
	}

	public void UpdateCameraMode()
	{
		// Mode 1 re-enables both buttons, since it can be reached from either end.
		switch (cameramode) 
		{
		case 0:
			ModeDisplay.text = "Classic";
			MDecrease.interactable = false;
			break;
		case 1:
			ModeDisplay.text = "Advanced";
			MDecrease.interactable = true;
			MIncrease.interactable = true;
			break;
		case 2:
			ModeDisplay.text = "Responsive";
			MIncrease.interactable = false;
			break;
		}
	}

	public void IncreaseMode()
	{
		cameramode++;
		// Clamped to 0..2, the modes UpdateCameraMode can display.
		if (cameramode > 2) 
		{
			cameramode = 2;
		}

		PlayerPrefs.SetInt ("CAMERAMODE", cameramode);
		UpdateCameraMode ();
	}

	public void DecreaseMode()
	{
		cameramode--;
		if (cameramode < 0) 
		{
			cameramode = 0;
		}

		PlayerPrefs.SetInt ("CAMERAMODE", cameramode);
		UpdateCameraMode ();
	}

	public void ControlOpacity()
	{
			// The slider value is rounded, so 170.4 is stored as 170.
			PlayerPrefs.SetInt("CONTROLOPACITY", Mathf.RoundToInt(Opacity.value));
	}
}
