/*
 * Drives a crafting panel. A category dropdown picks which of three weapon dropdowns is visible,
 * and the visible dropdown's caption names a child of WeaponRecipes whose RecipeHolder supplies
 * the level, resource costs and stats. StatsUpdater redraws the panel from that recipe and
 * GameInformation, turns each unmet requirement red and disables the craft button. CheckIfMade
 * then locks the button if the weapon is already owned. Craft spends the resources, sets the
 * weapon's flag, writes the save for the loaded slot and locks the button. The shared recipe field
 * is only valid after StatsUpdater has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class HIBlacksmith : MonoBehaviour
{
    public Dropdown Category;

    public Dropdown Sword;
    public Dropdown Dagger;
    public Dropdown Axe;

    public Text _BLevel;
    public Text _WCost;
    public Text _SCost;
    public Text _FCost;
    public Text _Strenght;
    public Text _Speed;

    public Text _ItemName;
    public Image _ItemImage;
    public Text NotObtained;

    public Button CraftButton;

    public Text BlacksmithLevel;
    public Text PreviousRequired;

    public AudioSource CraftSound;

    public GameObject WeaponRecipes;
    public HIMain MainScript;

    /// <summary>
    /// Category index: 0 shows Sword, 1 shows Axe and 2 shows Dagger. This order differs from the
    /// field order, so CategoryUpdater and StatsUpdater must keep the same mapping.
    /// </summary>
    int Selected;

    string SelectedWeaponName;

    /// <summary>
    /// The recipe currently shown. Craft and CheckIfMade read it, so StatsUpdater must set it
    /// before either of them runs.
    /// </summary>
    RecipeHolder recipe;

    bool CraftingAllowed;
    bool AlreadyMade;

    void Start()
    {
        // CategoryUpdater already ends by calling StatsUpdater, so the next call repeats the same
        // lookup and redraw.
        CategoryUpdater();
        StatsUpdater();
        NotObtained.color = Color.red;
        MainScript.UpdateResources();
        BlacksmithLevel.text = "Blacksmith (Level " + GameInformation.BLevel + ")";
    }

    public void CategoryUpdater()
    {
        // A value other than 0, 1 or 2 leaves dropdown visibility unchanged, and StatsUpdater then
        // keeps the previously selected weapon name.
        Selected = Category.value;
        if (Selected == 0)
        {
            Sword.gameObject.SetActive(true);
            Dagger.gameObject.SetActive(false);
            Axe.gameObject.SetActive(false);
        }
        else if (Selected == 1)
        {
            Sword.gameObject.SetActive(false);
            Dagger.gameObject.SetActive(false);
            Axe.gameObject.SetActive(true);
        }
        else if (Selected == 2)
        {
            Sword.gameObject.SetActive(false);
            Dagger.gameObject.SetActive(true);
            Axe.gameObject.SetActive(false);
        }
        StatsUpdater();
    }

    public void StatsUpdater()
    {
        // Everything is reset to the allowed state first because the checks below only ever switch
        // things off. Without this reset, a weapon viewed earlier would leave its red text or
        // disabled button behind.
        _ItemImage.enabled = false;
        _ItemName.text = "None";
        NotObtained.gameObject.SetActive(false);
        CraftButton.GetComponentInChildren<Text>().text = "Craft";
        CraftButton.interactable = true;
        _BLevel.color = Color.black;
        _WCost.color = Color.black;
        _SCost.color = Color.black;
        _FCost.color = Color.black;
        PreviousRequired.gameObject.SetActive(false);
        CraftingAllowed = true;
        if (Selected == 0)
        {
            // The dropdown's child Text is its caption, so the displayed option text must exactly
            // match a child name under WeaponRecipes.
            SelectedWeaponName = Sword.GetComponentInChildren<Text>().text;
        }
        else if (Selected == 1)
        {
            SelectedWeaponName = Axe.GetComponentInChildren<Text>().text;
        }
        else if (Selected == 2)
        {
            SelectedWeaponName = Dagger.GetComponentInChildren<Text>().text;
        }
        // If no child has that name, the lookup returns null and the .gameObject access throws.
        GameObject Weapon = WeaponRecipes.transform.FindChild(SelectedWeaponName).gameObject;
        recipe = Weapon.GetComponentInChildren<RecipeHolder>();
        _BLevel.text = recipe.Blevel.ToString();
        _WCost.text = recipe.Wcost.ToString();
        _SCost.text = recipe.Scost.ToString();
        _FCost.text = recipe.Fcost.ToString();
        _Strenght.text = recipe.Strenght.ToString();
        _Speed.text = recipe.Speed.ToString();
        // Each requirement is checked on its own, so all unmet ones turn red at once. For example,
        // with Wood 10 against a cost of 15 and enough stone and food, only the wood cost turns
        // red, and crafting is refused.
        if (recipe.Blevel > GameInformation.BLevel)
        {
            _BLevel.color = Color.red;
            CraftingAllowed = false;
        }
        if (GameInformation.Wood < recipe.Wcost)
        {
            _WCost.color = Color.red;
            CraftingAllowed = false;
        }
        if (GameInformation.Stone < recipe.Scost)
        {
            _SCost.color = Color.red;
            CraftingAllowed = false;
        }
        if (GameInformation.Food < recipe.Fcost)
        {
            _FCost.color = Color.red;
            CraftingAllowed = false;
        }
        if (recipe.ItemRequired)
        {
            _ItemName.text = recipe.ItemName;
            _ItemImage.sprite = recipe.ItemImage;
            _ItemImage.enabled = true;

            // Only these four item names are matched. Any other ItemDBName still shows the item
            // but never blocks crafting.
            if (recipe.ItemDBName == "Item1")
            {
                if (!GameInformation.Item1)
                {
                    NotObtained.gameObject.SetActive(true);
                    CraftingAllowed = false;
                }
            }
            else if (recipe.ItemDBName == "Item2")
            {
                if (!GameInformation.Item2)
                {
                    NotObtained.gameObject.SetActive(true);
                    CraftingAllowed = false;
                }
            }
            else if (recipe.ItemDBName == "Item3")
            {
                if (!GameInformation.Item3)
                {
                    NotObtained.gameObject.SetActive(true);
                    CraftingAllowed = false;
                }
            }
            else if (recipe.ItemDBName == "Item4")
            {
                if (!GameInformation.Item4)
                {
                    NotObtained.gameObject.SetActive(true);
                    CraftingAllowed = false;
                }
            }
        }
        // The previous weapon's state is read from PlayerPrefs under the slot number joined to its
        // name; for example, slot 2 and "S1" give the key "2S1". A missing key reads as 0 and
        // blocks crafting.
        if (recipe.DBNamePreviousWeapon != string.Empty)
        {
            if (PlayerPrefs.GetInt(GameInformation.LoadedSave + recipe.DBNamePreviousWeapon) == 0)
            {
                CraftingAllowed = false;
                PreviousRequired.gameObject.SetActive(true);
            }
        }
        if (CraftingAllowed == false)
        {
            CraftButton.interactable = false;
        }
        // Runs last so that an owned weapon shows "Already Crafted" even when every requirement is
        // met.
        CheckIfMade();
    }

    /// <summary>
    /// No requirement is rechecked here. The button state set by StatsUpdater is the only gate, and
    /// the costs are subtracted directly from GameInformation.
    /// </summary>
    public void Craft()
    {
        GameInformation.Wood -= recipe.Wcost;
        GameInformation.Stone -= recipe.Scost;
        GameInformation.Food -= recipe.Fcost;
        MainScript.UpdateResources();
        // Marks the weapon as owned by matching its DBName against nine flags. A name outside
        // these nine sets no flag.
        if (recipe.DBName == "S1")
        {
            GameInformation.S1 = true;
        }
        else if (recipe.DBName == "S2")
        {
            GameInformation.S2 = true;
        }
        else if (recipe.DBName == "S3")
        {
            GameInformation.S3 = true;
        }
        else if (recipe.DBName == "A1")
        {
            GameInformation.A1 = true;
        }
        else if (recipe.DBName == "A2")
        {
            GameInformation.A2 = true;
        }
        else if (recipe.DBName == "A3")
        {
            GameInformation.A3 = true;
        }
        else if (recipe.DBName == "D1")
        {
            GameInformation.D1 = true;
        }
        else if (recipe.DBName == "D2")
        {
            GameInformation.D2 = true;
        }
        else if (recipe.DBName == "D3")
        {
            GameInformation.D3 = true;
        }
        // Writes the save for slot 1, 2 or 3. Any other slot number saves nothing.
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
        // Produces the same end state as CheckIfMade, set directly so the panel reflects the craft
        // without a full redraw.
        CraftButton.GetComponentInChildren<Text>().text = "Already Crafted";
        CraftButton.interactable = false;
        CraftSound.Play();
    }

    /// <summary>
    /// Clears AlreadyMade, then sets it only when the recipe's DBName matches a flag that is true.
    /// It can only disable the button, never re-enable it, so clearing a previous weapon's lock
    /// depends on the reset at the start of StatsUpdater.
    /// </summary>
    void CheckIfMade()
    {
        AlreadyMade = false;
        if (recipe.DBName == "S1")
        {
            if (GameInformation.S1)
            {
                AlreadyMade = true;
            }
        }
        else if (recipe.DBName == "S2")
        {
            if (GameInformation.S2)
            {
                AlreadyMade = true;
            }
        }
        else if (recipe.DBName == "S3")
        {
            if (GameInformation.S3)
            {
                AlreadyMade = true;
            }
        }
        else if (recipe.DBName == "A1")
        {
            if (GameInformation.A1)
            {
                AlreadyMade = true;
            }
        }
        else if (recipe.DBName == "A2")
        {
            if (GameInformation.A2)
            {
                AlreadyMade = true;
            }
        }
        else if (recipe.DBName == "A3")
        {
            if (GameInformation.A3)
            {
                AlreadyMade = true;
            }
        }
        else if (recipe.DBName == "D1")
        {
            if (GameInformation.D1)
            {
                AlreadyMade = true;
            }
        }
        else if (recipe.DBName == "D2")
        {
            if (GameInformation.D2)
            {
                AlreadyMade = true;
            }
        }
        else if (recipe.DBName == "D3")
        {
            if (GameInformation.D3)
            {
                AlreadyMade = true;
            }
        }
        if (AlreadyMade == true)
        {
            CraftButton.GetComponentInChildren<Text>().text = "Already Crafted";
            CraftButton.interactable = false;
        }
    }

}
