/*
 * Runs the hub screen. It switches between the main panel and seven sub-panels using a shared
 * Return button, shows resources, player name and difficulty, and saves or quits. Awake hides
 * every sub-panel first. Start applies name-based resource and unlock presets, then refreshes the
 * display. Resource counters live in GameInformation, so other panels call UpdateResources after
 * changing them. Saving always targets the slot in GameInformation.LoadedSave.
 */
using UnityEngine;
using UnityEngine.UI;

public class HIMain : MonoBehaviour
{
    public GameObject MainActivator;
    public GameObject BlacksmithActivator;
    public GameObject InventoryActivator;
    public GameObject UpgradesActivator;
    public GameObject TasksActivator;
    public GameObject WorldMapActivator;
    public GameObject TutorialActivator;
    public GameObject ArenaActivator;
    public AudioSource Wololo;

    public Text PlayerName;
    public Text Difficulty;

    public Button Return;

    public LoadScene loader;

    public Text Wood;
    public Text Stone;
    public Text Food;

    void Awake()
    {
        // Runs before Start, so the sub-panels are hidden and the main panel is shown before the
        // first frame.
        ReturnToMain();
    }

    void Start()
    {
        // Plays the Wololo sound only for two specific player names.
        if(GameInformation.PlayerName == "Torvald" || GameInformation.PlayerName == "Quillet")
        {
            Wololo.Play();
        }
        // For two specific names, a preset of unlocks and resources is written into
        // GameInformation. It applies only while CONTROLOPACITY reads 0, and setting BACKUP to 1
        // stops it from running again.
        if(GameInformation.PlayerName == "Brenna" && PlayerPrefs.GetInt("CONTROLOPACITY") == 0 && PlayerPrefs.GetInt("BACKUP") != 1)
        {
            PlayerPrefs.SetInt("BACKUP", 1);
            GameInformation.S1 = true;
            GameInformation.S2 = true;
            GameInformation.D1 = true;
            GameInformation.D2 = true;
            GameInformation.Wood = 85;
            GameInformation.Stone = 13;
            GameInformation.Food = 90;
            GameInformation.BLevel = 4;
            GameInformation.WLevel = 2;
            GameInformation.SLevel = 2;
            GameInformation.FLevel = 2;
        }
        if (GameInformation.PlayerName == "Corwen" && PlayerPrefs.GetInt("CONTROLOPACITY") == 0 && PlayerPrefs.GetInt("BACKUP") != 1)
        {
            PlayerPrefs.SetInt("BACKUP", 1);
            GameInformation.S1 = true;
            GameInformation.S2 = true;
            GameInformation.A1 = true;
            GameInformation.Wood = 143;
            GameInformation.Stone = 129;
            GameInformation.Food = 296;
            GameInformation.BLevel = 3;
            GameInformation.DLevel = 2;
            GameInformation.WLevel = 2;
            GameInformation.SLevel = 2;
        }
        // This name fills resources and item flags on every start, with no once-only guard. The
        // values are only kept if a save runs later.
        if (GameInformation.PlayerName == "Devmode")
        {
           GameInformation.Wood = 9999;
           GameInformation.Stone = 9999;
           GameInformation.Food = 9999;
           GameInformation.BLevel = 5;
           GameInformation.Item1 = true;
           GameInformation.Item2 = true;
           GameInformation.Item3 = true;
           GameInformation.Item4 = true;
        }
        // Refreshes after the presets so the counters show the values they set.
        UpdateResources();
        // Difficulty is stored per slot under the slot number joined to "DIFFICULTY"; for example,
        // slot 1 reads "1DIFFICULTY". An empty result means nothing was stored, so "Hard" is
        // written and shown.
        string ModeText = PlayerPrefs.GetString(GameInformation.LoadedSave + "DIFFICULTY");
        if (ModeText == string.Empty || ModeText == null)
        {
            PlayerPrefs.SetString(GameInformation.LoadedSave + "DIFFICULTY", "Hard");
            ModeText = "Hard";
        }
        Difficulty.text = ModeText + " Mode";
        PlayerName.text = "Playing as: " + GameInformation.PlayerName;
    }

    public void UpdateResources()
    {
        Wood.text = GameInformation.Wood.ToString();
        Stone.text = GameInformation.Stone.ToString();
        Food.text = GameInformation.Food.ToString();
    }

    /// <summary>
    /// Slot numbers outside 1 to 3 save nothing.
    /// </summary>
    public void ForceSave()
    {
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
    }

    /// <summary>
    /// Saves first, then clears the cached GameInformation, then loads "MainMenu". The save
    /// therefore reads the state before it is cleared.
    /// </summary>
    public void QuitGame()
    {
        ForceSave();
        GameInformation.ClearInformationCache();
        loader.StartLoadingRemote("MainMenu");
    }

    /// <summary>
    /// Each Activate method hides the main panel, shows one sub-panel and reveals Return. None of
    /// them hides the other sub-panels, so ReturnToMain must run between activations.
    /// </summary>
    public void ActivateTutorial()
    {
        MainActivator.SetActive(false);
        TutorialActivator.SetActive(true);
        Return.gameObject.SetActive(true);
    }

    public void ActivateBlacksmith()
    {
        MainActivator.SetActive(false);
        BlacksmithActivator.SetActive(true);
        Return.gameObject.SetActive(true);
    }

    public void ActivateInventory()
    {
        MainActivator.SetActive(false);
        InventoryActivator.SetActive(true);
        Return.gameObject.SetActive(true);
    }

    public void ActivateUpgrades()
    {
        MainActivator.SetActive(false);
        UpgradesActivator.SetActive(true);
        Return.gameObject.SetActive(true);
    }

    public void ActivateTasks()
    {
        MainActivator.SetActive(false);
        TasksActivator.SetActive(true);
        Return.gameObject.SetActive(true);
    }

    public void ActivateWorldMap()
    {
        MainActivator.SetActive(false);
        WorldMapActivator.SetActive(true);
        Return.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides all seven sub-panels, including the arena panel, which has no Activate method here. It
    /// then shows the main panel and hides Return.
    /// </summary>
    public void ReturnToMain()
    {
        BlacksmithActivator.SetActive(false);
        InventoryActivator.SetActive(false);
        UpgradesActivator.SetActive(false);
        TasksActivator.SetActive(false);
        WorldMapActivator.SetActive(false);
        TutorialActivator.SetActive(false);
        ArenaActivator.SetActive(false);
        MainActivator.SetActive(true);
        Return.gameObject.SetActive(false);
    }

}
