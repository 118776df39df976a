/*
 * Persists up to three save slots in PlayerPrefs, telling slots apart by a digit in each key, so
 * slot 2's wood lives under 2WOOD and its record wave under RECORD2. The SavePlayer methods copy
 * the live GameInformation state into one slot, so GameInformation must already hold that slot's
 * data or another slot's progress is written over it. The NewSave methods write fixed starting
 * values for a slot, which ArenaManager later reads back through the RECORD keys. ArenaManager
 * also picks a SavePlayer method from GameInformation.LoadedSave. SaveAll and Demonstratie touch
 * only the name keys.
 */
using UnityEngine;

public class Save : MonoBehaviour
{
    /// <summary>
    /// Writes just the three slot names from PlayerName1, PlayerName2 and PlayerName3, each to its
    /// own slot's key. No other slot data changes, so the names can be stored without any slot
    /// being loaded into GameInformation.
    /// </summary>
    public static void SaveAll()
    {
        PlayerPrefs.SetString("1PLAYERNAME", GameInformation.PlayerName1);
        PlayerPrefs.SetString("2PLAYERNAME", GameInformation.PlayerName2);
        PlayerPrefs.SetString("3PLAYERNAME", GameInformation.PlayerName3);

        Debug.LogError("SaveAll Executed");
    }

    /// <summary>
    /// Copies the whole live GameInformation state into slot 1: the name and weapon strings, the
    /// counts and levels as ints, and every bool flag as an int. Every value comes from the shared
    /// GameInformation fields rather than per-slot ones, so calling this while another slot is
    /// loaded puts that slot's progress under the 1-prefixed keys.
    /// </summary>
    public static void SavePlayerOne()
    {
        // PlayerName is the single current name, not PlayerName1; SaveAll is the method that
        // writes all three per-slot names.
        PlayerPrefs.SetString("1PLAYERNAME", GameInformation.PlayerName);
        PlayerPrefs.SetString("1ACTIVEWEAPON", GameInformation.ActiveWeapon);
        PlayerPrefs.SetInt("1WOOD", GameInformation.Wood);
        PlayerPrefs.SetInt("1STONE", GameInformation.Stone);
        PlayerPrefs.SetInt("1FOOD", GameInformation.Food);
        PlayerPrefs.SetInt("1COIN", GameInformation.Coin);
        PlayerPrefs.SetInt("1BLEVEL", GameInformation.BLevel);
        PlayerPrefs.SetInt("1LLEVEL", GameInformation.LLevel);
        PlayerPrefs.SetInt("1DLEVEL", GameInformation.DLevel);
        PlayerPrefs.SetInt("1WLEVEL", GameInformation.WLevel);
        PlayerPrefs.SetInt("1SLEVEL", GameInformation.SLevel);
        PlayerPrefs.SetInt("1FLEVEL", GameInformation.FLevel);
        PlayerPrefs.SetInt("1VV", GameInformation.VV);
        // PlayerPrefs has no bool type, so each flag is stored as 1 for true and 0 for false.
        // Reading it back must use the same mapping, which also matches the 0 that NewSaveOne
        // writes for every flag.
        PlayerPrefs.SetInt("1ITEM1", GameInformation.Item1 ? 1 : 0);
        PlayerPrefs.SetInt("1ITEM2", GameInformation.Item2 ? 1 : 0);
        PlayerPrefs.SetInt("1ITEM3", GameInformation.Item3 ? 1 : 0);
        PlayerPrefs.SetInt("1ITEM4", GameInformation.Item4 ? 1 : 0);
        PlayerPrefs.SetInt("1S1", GameInformation.S1 ? 1 : 0);
        PlayerPrefs.SetInt("1S2", GameInformation.S2 ? 1 : 0);
        PlayerPrefs.SetInt("1S3", GameInformation.S3 ? 1 : 0);
        PlayerPrefs.SetInt("1A1", GameInformation.A1 ? 1 : 0);
        PlayerPrefs.SetInt("1A2", GameInformation.A2 ? 1 : 0);
        PlayerPrefs.SetInt("1A3", GameInformation.A3 ? 1 : 0);
        PlayerPrefs.SetInt("1D1", GameInformation.D1 ? 1 : 0);
        PlayerPrefs.SetInt("1D2", GameInformation.D2 ? 1 : 0);
        PlayerPrefs.SetInt("1D3", GameInformation.D3 ? 1 : 0);
        PlayerPrefs.SetInt("1LEVEL1", GameInformation.L1 ? 1 : 0);
        PlayerPrefs.SetInt("1LEVEL2", GameInformation.L2 ? 1 : 0);
        PlayerPrefs.SetInt("1LEVEL3", GameInformation.L3 ? 1 : 0);
        PlayerPrefs.SetInt("1LEVEL4", GameInformation.L4 ? 1 : 0);
        Debug.LogError("SavePlayerOne Executed");
    }

    /// <summary>
    /// Same fields and 1/0 flag encoding as SavePlayerOne, written under the 2-prefixed keys;
    /// ArenaManager calls it when LoadedSave is 2.
    /// </summary>
    public static void SavePlayerTwo()
    {
        PlayerPrefs.SetString("2PLAYERNAME", GameInformation.PlayerName);
        PlayerPrefs.SetString("2ACTIVEWEAPON", GameInformation.ActiveWeapon);
        PlayerPrefs.SetInt("2WOOD", GameInformation.Wood);
        PlayerPrefs.SetInt("2STONE", GameInformation.Stone);
        PlayerPrefs.SetInt("2FOOD", GameInformation.Food);
        PlayerPrefs.SetInt("2COIN", GameInformation.Coin);
        PlayerPrefs.SetInt("2BLEVEL", GameInformation.BLevel);
        PlayerPrefs.SetInt("2LLEVEL", GameInformation.LLevel);
        PlayerPrefs.SetInt("2DLEVEL", GameInformation.DLevel);
        PlayerPrefs.SetInt("2WLEVEL", GameInformation.WLevel);
        PlayerPrefs.SetInt("2SLEVEL", GameInformation.SLevel);
        PlayerPrefs.SetInt("2FLEVEL", GameInformation.FLevel);
        PlayerPrefs.SetInt("2VV", GameInformation.VV);
        PlayerPrefs.SetInt("2ITEM1", GameInformation.Item1 ? 1 : 0);
        PlayerPrefs.SetInt("2ITEM2", GameInformation.Item2 ? 1 : 0);
        PlayerPrefs.SetInt("2ITEM3", GameInformation.Item3 ? 1 : 0);
        PlayerPrefs.SetInt("2ITEM4", GameInformation.Item4 ? 1 : 0);
        PlayerPrefs.SetInt("2S1", GameInformation.S1 ? 1 : 0);
        PlayerPrefs.SetInt("2S2", GameInformation.S2 ? 1 : 0);
        PlayerPrefs.SetInt("2S3", GameInformation.S3 ? 1 : 0);
        PlayerPrefs.SetInt("2A1", GameInformation.A1 ? 1 : 0);
        PlayerPrefs.SetInt("2A2", GameInformation.A2 ? 1 : 0);
        PlayerPrefs.SetInt("2A3", GameInformation.A3 ? 1 : 0);
        PlayerPrefs.SetInt("2D1", GameInformation.D1 ? 1 : 0);
        PlayerPrefs.SetInt("2D2", GameInformation.D2 ? 1 : 0);
        PlayerPrefs.SetInt("2D3", GameInformation.D3 ? 1 : 0);
        PlayerPrefs.SetInt("2LEVEL1", GameInformation.L1 ? 1 : 0);
        PlayerPrefs.SetInt("2LEVEL2", GameInformation.L2 ? 1 : 0);
        PlayerPrefs.SetInt("2LEVEL3", GameInformation.L3 ? 1 : 0);
        PlayerPrefs.SetInt("2LEVEL4", GameInformation.L4 ? 1 : 0);
        Debug.LogError("SavePlayerTwo Executed");
    }

    /// <summary>
    /// Same fields and 1/0 flag encoding as SavePlayerOne, written under the 3-prefixed keys;
    /// ArenaManager calls it when LoadedSave is 3.
    /// </summary>
    public static void SavePlayerThree()
    {
        PlayerPrefs.SetString("3PLAYERNAME", GameInformation.PlayerName);
        PlayerPrefs.SetString("3ACTIVEWEAPON", GameInformation.ActiveWeapon);
        PlayerPrefs.SetInt("3WOOD", GameInformation.Wood);
        PlayerPrefs.SetInt("3STONE", GameInformation.Stone);
        PlayerPrefs.SetInt("3FOOD", GameInformation.Food);
        PlayerPrefs.SetInt("3COIN", GameInformation.Coin);
        PlayerPrefs.SetInt("3BLEVEL", GameInformation.BLevel);
        PlayerPrefs.SetInt("3LLEVEL", GameInformation.LLevel);
        PlayerPrefs.SetInt("3DLEVEL", GameInformation.DLevel);
        PlayerPrefs.SetInt("3WLEVEL", GameInformation.WLevel);
        PlayerPrefs.SetInt("3SLEVEL", GameInformation.SLevel);
        PlayerPrefs.SetInt("3FLEVEL", GameInformation.FLevel);
        PlayerPrefs.SetInt("3VV", GameInformation.VV);
        PlayerPrefs.SetInt("3ITEM1", GameInformation.Item1 ? 1 : 0);
        PlayerPrefs.SetInt("3ITEM2", GameInformation.Item2 ? 1 : 0);
        PlayerPrefs.SetInt("3ITEM3", GameInformation.Item3 ? 1 : 0);
        PlayerPrefs.SetInt("3ITEM4", GameInformation.Item4 ? 1 : 0);
        PlayerPrefs.SetInt("3S1", GameInformation.S1 ? 1 : 0);
        PlayerPrefs.SetInt("3S2", GameInformation.S2 ? 1 : 0);
        PlayerPrefs.SetInt("3S3", GameInformation.S3 ? 1 : 0);
        PlayerPrefs.SetInt("3A1", GameInformation.A1 ? 1 : 0);
        PlayerPrefs.SetInt("3A2", GameInformation.A2 ? 1 : 0);
        PlayerPrefs.SetInt("3A3", GameInformation.A3 ? 1 : 0);
        PlayerPrefs.SetInt("3D1", GameInformation.D1 ? 1 : 0);
        PlayerPrefs.SetInt("3D2", GameInformation.D2 ? 1 : 0);
        PlayerPrefs.SetInt("3D3", GameInformation.D3 ? 1 : 0);
        PlayerPrefs.SetInt("3LEVEL1", GameInformation.L1 ? 1 : 0);
        PlayerPrefs.SetInt("3LEVEL2", GameInformation.L2 ? 1 : 0);
        PlayerPrefs.SetInt("3LEVEL3", GameInformation.L3 ? 1 : 0);
        PlayerPrefs.SetInt("3LEVEL4", GameInformation.L4 ? 1 : 0);
        Debug.LogError("SavePlayerThree Executed");
    }


    /// <summary>
    /// Resets slot 1 to starting values: 100 each of wood, stone, food and VV, zero coin, and every
    /// level at 1. Every flag starts at 0, the difficulty is NORMAL and the weapon is an empty
    /// string. The PLAYERNAME key is not written here, so whatever name slot 1 already has in
    /// PlayerPrefs is kept.
    /// </summary>
    public static void NewSaveOne()
    {
        PlayerPrefs.SetString("1ACTIVEWEAPON", string.Empty);
        PlayerPrefs.SetString("1DIFFICULTY", "NORMAL");
        // These starting amounts are what SavePlayerOne later overwrites with the GameInformation
        // values once the slot has been played.
        PlayerPrefs.SetInt("1WOOD", 100);
        PlayerPrefs.SetInt("1STONE", 100);
        PlayerPrefs.SetInt("1FOOD", 100);
        PlayerPrefs.SetInt("1COIN", 0);
        PlayerPrefs.SetInt("1BLEVEL", 1);
        PlayerPrefs.SetInt("1LLEVEL", 1);
        PlayerPrefs.SetInt("1DLEVEL", 1);
        PlayerPrefs.SetInt("1WLEVEL", 1);
        PlayerPrefs.SetInt("1SLEVEL", 1);
        PlayerPrefs.SetInt("1FLEVEL", 1);
        PlayerPrefs.SetInt("1VV", 100);
        PlayerPrefs.SetInt("1ITEM1", 0);
        PlayerPrefs.SetInt("1ITEM2", 0);
        PlayerPrefs.SetInt("1ITEM3", 0);
        PlayerPrefs.SetInt("1ITEM4", 0);
        PlayerPrefs.SetInt("1S1", 0);
        PlayerPrefs.SetInt("1S2", 0);
        PlayerPrefs.SetInt("1S3", 0);
        PlayerPrefs.SetInt("1A1", 0);
        PlayerPrefs.SetInt("1A2", 0);
        PlayerPrefs.SetInt("1A3", 0);
        PlayerPrefs.SetInt("1D1", 0);
        PlayerPrefs.SetInt("1D2", 0);
        PlayerPrefs.SetInt("1D3", 0);
        PlayerPrefs.SetInt("1LEVEL1", 0);
        PlayerPrefs.SetInt("1LEVEL2", 0);
        PlayerPrefs.SetInt("1LEVEL3", 0);
        PlayerPrefs.SetInt("1LEVEL4", 0);

        // CONTROL1 and TCONTROL1 put the slot number at the end rather than the start, like the
        // LASTDAYACTIVE, DEFENDING and RECORD keys below; both start at 0.
        PlayerPrefs.SetInt("CONTROL1", 0);
        PlayerPrefs.SetInt("TCONTROL1", 0);

        // Only the day of the month and the month number are stored, as two separate ints, both
        // read from local time when the slot is created.
        PlayerPrefs.SetInt("LASTDAYACTIVE1", System.DateTime.Now.Day);
        PlayerPrefs.SetInt("LASTMONTHACTIVE1", System.DateTime.Now.Month);
        PlayerPrefs.SetInt("DEFENDING1", 0);
        // RECORD1 starts at 0. Any run ends on wave 1 or later, so the first run in a new slot
        // always beats it in ArenaManager.StopArena and shows the new-record banner.
        PlayerPrefs.SetInt("RECORD1", 0);
    }


    /// <summary>
    /// Same starting values as NewSaveOne, written under the 2-prefixed keys and under CONTROL2,
    /// TCONTROL2, LASTDAYACTIVE2, LASTMONTHACTIVE2, DEFENDING2 and RECORD2.
    /// </summary>
    public static void NewSaveTwo()
    {
        PlayerPrefs.SetString("2ACTIVEWEAPON", string.Empty);
        PlayerPrefs.SetString("2DIFFICULTY", "NORMAL");
        PlayerPrefs.SetInt("2WOOD", 100);
        PlayerPrefs.SetInt("2STONE", 100);
        PlayerPrefs.SetInt("2FOOD", 100);
        PlayerPrefs.SetInt("2COIN", 0);
        PlayerPrefs.SetInt("2BLEVEL", 1);
        PlayerPrefs.SetInt("2LLEVEL", 1);
        PlayerPrefs.SetInt("2DLEVEL", 1);
        PlayerPrefs.SetInt("2WLEVEL", 1);
        PlayerPrefs.SetInt("2SLEVEL", 1);
        PlayerPrefs.SetInt("2FLEVEL", 1);
        PlayerPrefs.SetInt("2VV", 100);
        PlayerPrefs.SetInt("2ITEM1", 0);
        PlayerPrefs.SetInt("2ITEM2", 0);
        PlayerPrefs.SetInt("2ITEM3", 0);
        PlayerPrefs.SetInt("2ITEM4", 0);
        PlayerPrefs.SetInt("2S1", 0);
        PlayerPrefs.SetInt("2S2", 0);
        PlayerPrefs.SetInt("2S3", 0);
        PlayerPrefs.SetInt("2A1", 0);
        PlayerPrefs.SetInt("2A2", 0);
        PlayerPrefs.SetInt("2A3", 0);
        PlayerPrefs.SetInt("2D1", 0);
        PlayerPrefs.SetInt("2D2", 0);
        PlayerPrefs.SetInt("2D3", 0);
        PlayerPrefs.SetInt("2LEVEL1", 0);
        PlayerPrefs.SetInt("2LEVEL2", 0);
        PlayerPrefs.SetInt("2LEVEL3", 0);
        PlayerPrefs.SetInt("2LEVEL4", 0);

        PlayerPrefs.SetInt("CONTROL2", 0);
        PlayerPrefs.SetInt("TCONTROL2", 0);

        PlayerPrefs.SetInt("LASTDAYACTIVE2", System.DateTime.Now.Day);
        PlayerPrefs.SetInt("LASTMONTHACTIVE2", System.DateTime.Now.Month);
        PlayerPrefs.SetInt("DEFENDING2", 0);
        PlayerPrefs.SetInt("RECORD2", 0);
    }


    /// <summary>
    /// Same starting values as NewSaveOne, written under the 3-prefixed keys and under CONTROL3,
    /// TCONTROL3, LASTDAYACTIVE3, LASTMONTHACTIVE3, DEFENDING3 and RECORD3.
    /// </summary>
    public static void NewSaveThree()
    {
        PlayerPrefs.SetString("3ACTIVEWEAPON", string.Empty);
        PlayerPrefs.SetString("3DIFFICULTY", "NORMAL");
        PlayerPrefs.SetInt("3WOOD", 100);
        PlayerPrefs.SetInt("3STONE", 100);
        PlayerPrefs.SetInt("3FOOD", 100);
        PlayerPrefs.SetInt("3COIN", 0);
        PlayerPrefs.SetInt("3BLEVEL", 1);
        PlayerPrefs.SetInt("3LLEVEL", 1);
        PlayerPrefs.SetInt("3DLEVEL", 1);
        PlayerPrefs.SetInt("3WLEVEL", 1);
        PlayerPrefs.SetInt("3SLEVEL", 1);
        PlayerPrefs.SetInt("3FLEVEL", 1);
        PlayerPrefs.SetInt("3VV", 100);
        PlayerPrefs.SetInt("3ITEM1", 0);
        PlayerPrefs.SetInt("3ITEM2", 0);
        PlayerPrefs.SetInt("3ITEM3", 0);
        PlayerPrefs.SetInt("3ITEM4", 0);
        PlayerPrefs.SetInt("3S1", 0);
        PlayerPrefs.SetInt("3S2", 0);
        PlayerPrefs.SetInt("3S3", 0);
        PlayerPrefs.SetInt("3A1", 0);
        PlayerPrefs.SetInt("3A2", 0);
        PlayerPrefs.SetInt("3A3", 0);
        PlayerPrefs.SetInt("3D1", 0);
        PlayerPrefs.SetInt("3D2", 0);
        PlayerPrefs.SetInt("3D3", 0);
        PlayerPrefs.SetInt("3LEVEL1", 0);
        PlayerPrefs.SetInt("3LEVEL2", 0);
        PlayerPrefs.SetInt("3LEVEL3", 0);
        PlayerPrefs.SetInt("3LEVEL4", 0);

        PlayerPrefs.SetInt("CONTROL3", 0);
        PlayerPrefs.SetInt("TCONTROL3", 0);

        PlayerPrefs.SetInt("LASTDAYACTIVE3", System.DateTime.Now.Day);
        PlayerPrefs.SetInt("LASTMONTHACTIVE3", System.DateTime.Now.Month);
        PlayerPrefs.SetInt("DEFENDING3", 0);
        PlayerPrefs.SetInt("RECORD3", 0);
    }

    /// <summary>
    /// Writes the current PlayerName into the name key of all three slots.
    /// </summary>
    public static void Demonstratie()
    {
        PlayerPrefs.SetString("1PLAYERNAME", GameInformation.PlayerName);
        PlayerPrefs.SetString("2PLAYERNAME", GameInformation.PlayerName);
        PlayerPrefs.SetString("3PLAYERNAME", GameInformation.PlayerName);
        // The key is built by joining the int LoadedSave to the text, so LoadedSave 2 gives
        // 2PLAYERNAME. A value outside 1 to 3, such as 0, gives a key like 0PLAYERNAME that none
        // of the slot methods here read.
        PlayerPrefs.SetString(GameInformation.LoadedSave + "PLAYERNAME", GameInformation.PlayerName);
    }

}
