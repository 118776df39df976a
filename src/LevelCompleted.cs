/*
 * Ends a level when the player enters its trigger. It marks the selected level done in the shared
 * GameInformation state, pauses time, and shows the gathered amounts, the new totals and any
 * special item. Then it saves the loaded slot. The gathered amounts and the item come from the
 * ResourceCacheAndOverlay that pickups and breakables fill during play. Continue must run
 * afterwards to restore the time scale before the home scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleted : MonoBehaviour
{
    /// <summary>
    /// Picks which GameInformation level flag this trigger sets, and also decides whether a coin is
    /// awarded.
    /// </summary>
    public enum LevelToComplete
    {
        L1,
        L2,
        L3,
        L4
    }

    //Level specific parts
    public LevelToComplete selection;
    public LoadScene Loader;
    public ResourceCacheAndOverlay Cache;
    public GameObject Activator;

    //Non main menu creation of icons
    public GameObject SIcons;

    //UI Parts
    public Text LootWood;
    public Text LootStone;
    public Text LootFood;
    public Text TotalWood;
    public Text TotalStone;
    public Text TotalFood;
    public Text SpecialText;
    public Image SpecialImage;
    public GameObject ObtainedActivator;
    public Button ButtonActivator;

    /// <summary>
    /// Set when the special item found in this level was already owned; that shows the
    /// ObtainedActivator panel.
    /// </summary>
    private bool AlreadyObtained;

    private void Start()
    {
        // Both result panels stay hidden until the trigger fires.
        Activator.SetActive(false);
        AlreadyObtained = false;
        ObtainedActivator.SetActive(false);
    }

    public void OnTriggerEnter2D(Collider2D other)
	{
        var player = other.GetComponent<Player>();

		if (player == null)
			return;

        if (selection == LevelToComplete.L1)
        {
            GameInformation.L1 = true;
        }

        if (selection == LevelToComplete.L2)
        {
            GameInformation.L2 = true;
        }

        if (selection == LevelToComplete.L3)
        {
            GameInformation.L3 = true;
        }

        if (selection == LevelToComplete.L4)
        {
            GameInformation.L4 = true;
        }

        Activator.SetActive(true);

        // A time scale of zero stops gameplay while the results are shown; only Continue sets it
        // back.
        Time.timeScale = 0;

        ProcessAndDisplay();
	}

    private void ProcessAndDisplay()
    {
        LootWood.text = "+" + Cache.GatheredWood.ToString();
        LootStone.text = "+" + Cache.GatheredStone.ToString();
        LootFood.text = "+" + Cache.GatheredFood.ToString();

        // Gathered amounts are added to the stored totals and written back. For example, 12 stored
        // wood and 5 gathered show +5 and 17, and 17 is stored.
        int NewWood = GameInformation.Wood + Cache.GatheredWood;
        int NewStone = GameInformation.Stone + Cache.GatheredStone;
        int NewFood = GameInformation.Food + Cache.GatheredFood;

        TotalWood.text = NewWood.ToString();
        TotalStone.text = NewStone.ToString();
        TotalFood.text = NewFood.ToString();

        GameInformation.Wood = NewWood;
        GameInformation.Stone = NewStone;
        GameInformation.Food = NewFood;

        if (Cache.SFound == true)
        {
            SpecialText.text = Cache.SDisplay;
            SpecialImage.sprite = Cache.SImg;
            SpecialImage.enabled = true;

            // SName is matched against four item flags. A name that matches none still shows the
            // item but sets no flag.
            if (Cache.SName == "Item1")
            {
                if (GameInformation.Item1 == true)
                {
                    AlreadyObtained = true;
                }

                GameInformation.Item1 = true;
            }

            else if (Cache.SName == "Item2")
            {
                if (GameInformation.Item2 == true)
                {
                    AlreadyObtained = true;
                }

                GameInformation.Item2 = true;
            }

            else if (Cache.SName == "Item3")
            {
                if (GameInformation.Item3 == true)
                {
                    AlreadyObtained = true;
                }

                GameInformation.Item3 = true;
            }

            else if (Cache.SName == "Item4")
            {
                if (GameInformation.Item4 == true)
                {
                    AlreadyObtained = true;
                }

                GameInformation.Item4 = true;
            }

            if (AlreadyObtained == true)
            {
                ObtainedActivator.SetActive(true);
            }
        }

        // Only L2 and L3 award a coin.
        if (selection != LevelToComplete.L4 && selection != LevelToComplete.L1)
        {
            GameInformation.Coin += 1;
        }

        SaveProgress();
    }

    /// <summary>
    /// Saves the slot chosen by LoadedSave 1, 2 or 3; any other value saves nothing, but the
    /// continue button is still enabled.
    /// </summary>
    private void SaveProgress()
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

        ButtonActivator.interactable = true;
    }

    /// <summary>
    /// Restores normal time before leaving, since finishing the level paused it.
    /// </summary>
    public void Continue()
    {
        Time.timeScale = 1;

        Loader.StartLoadingRemote("HomeInstance");
    }
}
