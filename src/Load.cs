/*
 * Reads save data from PlayerPrefs into GameInformation's slot properties, one method per slot,
 * with keys made of the slot digit followed by a field tag, so slot 3's Coin comes from 3COIN.
 * LoadAll and ScanForSaveGames read only the three PLAYERNAME keys, the first into GameInformation
 * and the second into this class's Scan fields. None of the methods writes to PlayerPrefs, and an
 * absent key yields the PlayerPrefs default, which is 0 for GetInt. A loaded slot reaches the
 * active set only when GameInformation.CreateInformationCache runs with the matching LoadedSave.
 */
using UnityEngine;
using UnityEngine.UI;

public class Load : MonoBehaviour
{
    /// <summary>
    /// Raw name values from the most recent ScanForSaveGames; they are separate from
    /// GameInformation's PlayerName1 to PlayerName3 and stay null until a scan runs.
    /// </summary>
    public static string Scan1;
    public static string Scan2;
    public static string Scan3;

    /// <summary>
    /// Refreshes only the three slot names; each slot's weapon, counts, levels and flags keep
    /// whatever they already held, so a full slot still needs its own LoadPlayer method.
    /// </summary>
    public static void LoadAll()
    {
        GameInformation.PlayerName1 = PlayerPrefs.GetString("1PLAYERNAME");
        GameInformation.PlayerName2 = PlayerPrefs.GetString("2PLAYERNAME");
        GameInformation.PlayerName3 = PlayerPrefs.GetString("3PLAYERNAME");

        Debug.LogError("LoadAll Executed");
    }

    /// <summary>
    /// Overwrites all 30 slot 1 properties from keys with the prefix 1. Numbers are read as stored,
    /// while each flag is stored as an int and read as true for any nonzero value: 1 or -1 gives
    /// true, and 0 or an absent key gives false.
    /// </summary>
    public static void LoadPlayerOne()
    {
        GameInformation.PlayerName1 = PlayerPrefs.GetString("1PLAYERNAME");
        GameInformation.ActiveWeapon1 = PlayerPrefs.GetString("1ACTIVEWEAPON");

        GameInformation.Wood1 = PlayerPrefs.GetInt("1WOOD");
        GameInformation.Stone1 = PlayerPrefs.GetInt("1STONE");
        GameInformation.Food1 = PlayerPrefs.GetInt("1FOOD");
        GameInformation.Coin1 = PlayerPrefs.GetInt("1COIN");


        // An absent level key reads as 0, and CreateInformationCache passes that 0 on to the
        // active level unchanged.
        GameInformation.BLevel1 = PlayerPrefs.GetInt("1BLEVEL");
        GameInformation.LLevel1 = PlayerPrefs.GetInt("1LLEVEL");
        GameInformation.DLevel1 = PlayerPrefs.GetInt("1DLEVEL");
        GameInformation.WLevel1 = PlayerPrefs.GetInt("1WLEVEL");
        GameInformation.SLevel1 = PlayerPrefs.GetInt("1SLEVEL");
        GameInformation.FLevel1 = PlayerPrefs.GetInt("1FLEVEL");

        GameInformation.VV1 = PlayerPrefs.GetInt("1VV");

        // Item Bought
        GameInformation.Item1_1 = (PlayerPrefs.GetInt("1ITEM1") != 0);
        GameInformation.Item2_1 = (PlayerPrefs.GetInt("1ITEM2") != 0);
        GameInformation.Item3_1 = (PlayerPrefs.GetInt("1ITEM3") != 0);
        GameInformation.Item4_1 = (PlayerPrefs.GetInt("1ITEM4") != 0);

        // Stats
        GameInformation.S1_1 = (PlayerPrefs.GetInt("1S1") != 0);
        GameInformation.S2_1 = (PlayerPrefs.GetInt("1S2") != 0);
        GameInformation.S3_1 = (PlayerPrefs.GetInt("1S3") != 0);

        // Resources
        GameInformation.A1_1 = (PlayerPrefs.GetInt("1A1") != 0);
        GameInformation.A2_1 = (PlayerPrefs.GetInt("1A2") != 0);
        GameInformation.A3_1 = (PlayerPrefs.GetInt("1A3") != 0);

        // Defense
        GameInformation.D1_1 = (PlayerPrefs.GetInt("1D1") != 0);
        GameInformation.D2_1 = (PlayerPrefs.GetInt("1D2") != 0);
        GameInformation.D3_1 = (PlayerPrefs.GetInt("1D3") != 0);

        // Levels
        GameInformation.L1P1 = (PlayerPrefs.GetInt("1LEVEL1") != 0);
        GameInformation.L2P1 = (PlayerPrefs.GetInt("1LEVEL2") != 0);
        GameInformation.L3P1 = (PlayerPrefs.GetInt("1LEVEL3") != 0);
        GameInformation.L4P1 = (PlayerPrefs.GetInt("1LEVEL4") != 0);

        Debug.LogError("LoadPlayerOne Executed");
    }

    /// <summary>
    /// Same reads as LoadPlayerOne, with the prefix 2 and into the _2 and P2 properties; the field
    /// tags must stay identical across the three methods for every slot to load alike.
    /// </summary>
    public static void LoadPlayerTwo()
    {
        GameInformation.PlayerName2 = PlayerPrefs.GetString("2PLAYERNAME");
        GameInformation.ActiveWeapon2 = PlayerPrefs.GetString("2ACTIVEWEAPON");

        GameInformation.Wood2 = PlayerPrefs.GetInt("2WOOD");
        GameInformation.Stone2 = PlayerPrefs.GetInt("2STONE");
        GameInformation.Food2 = PlayerPrefs.GetInt("2FOOD");
        GameInformation.Coin2 = PlayerPrefs.GetInt("2COIN");


        GameInformation.BLevel2 = PlayerPrefs.GetInt("2BLEVEL");
        GameInformation.LLevel2 = PlayerPrefs.GetInt("2LLEVEL");
        GameInformation.DLevel2 = PlayerPrefs.GetInt("2DLEVEL");
        GameInformation.WLevel2 = PlayerPrefs.GetInt("2WLEVEL");
        GameInformation.SLevel2 = PlayerPrefs.GetInt("2SLEVEL");
        GameInformation.FLevel2 = PlayerPrefs.GetInt("2FLEVEL");

        GameInformation.VV2 = PlayerPrefs.GetInt("2VV");

        // Item Bought
        GameInformation.Item1_2 = (PlayerPrefs.GetInt("2ITEM1") != 0);
        GameInformation.Item2_2 = (PlayerPrefs.GetInt("2ITEM2") != 0);
        GameInformation.Item3_2 = (PlayerPrefs.GetInt("2ITEM3") != 0);
        GameInformation.Item4_2 = (PlayerPrefs.GetInt("2ITEM4") != 0);

        // Stats
        GameInformation.S1_2 = (PlayerPrefs.GetInt("2S1") != 0);
        GameInformation.S2_2 = (PlayerPrefs.GetInt("2S2") != 0);
        GameInformation.S3_2 = (PlayerPrefs.GetInt("2S3") != 0);

        // Resources
        GameInformation.A1_2 = (PlayerPrefs.GetInt("2A1") != 0);
        GameInformation.A2_2 = (PlayerPrefs.GetInt("2A2") != 0);
        GameInformation.A3_2 = (PlayerPrefs.GetInt("2A3") != 0);

        // Defense
        GameInformation.D1_2 = (PlayerPrefs.GetInt("2D1") != 0);
        GameInformation.D2_2 = (PlayerPrefs.GetInt("2D2") != 0);
        GameInformation.D3_2 = (PlayerPrefs.GetInt("2D3") != 0);

        // Levels
        GameInformation.L1P2 = (PlayerPrefs.GetInt("2LEVEL1") != 0);
        GameInformation.L2P2 = (PlayerPrefs.GetInt("2LEVEL2") != 0);
        GameInformation.L3P2 = (PlayerPrefs.GetInt("2LEVEL3") != 0);
        GameInformation.L4P2 = (PlayerPrefs.GetInt("2LEVEL4") != 0);

        Debug.LogError("LoadPlayerTwo Executed");
    }

    /// <summary>
    /// Same reads again, with the prefix 3 and into the _3 and P3 properties.
    /// </summary>
    public static void LoadPlayerThree()
    {
        GameInformation.PlayerName3 = PlayerPrefs.GetString("3PLAYERNAME");
        GameInformation.ActiveWeapon3 = PlayerPrefs.GetString("3ACTIVEWEAPON");

        GameInformation.Wood3 = PlayerPrefs.GetInt("3WOOD");
        GameInformation.Stone3 = PlayerPrefs.GetInt("3STONE");
        GameInformation.Food3 = PlayerPrefs.GetInt("3FOOD");
        GameInformation.Coin3 = PlayerPrefs.GetInt("3COIN");


        GameInformation.BLevel3 = PlayerPrefs.GetInt("3BLEVEL");
        GameInformation.LLevel3 = PlayerPrefs.GetInt("3LLEVEL");
        GameInformation.DLevel3 = PlayerPrefs.GetInt("3DLEVEL");
        GameInformation.WLevel3 = PlayerPrefs.GetInt("3WLEVEL");
        GameInformation.SLevel3 = PlayerPrefs.GetInt("3SLEVEL");
        GameInformation.FLevel3 = PlayerPrefs.GetInt("3FLEVEL");

        GameInformation.VV3 = PlayerPrefs.GetInt("3VV");

        // Item Bought
        GameInformation.Item1_3 = (PlayerPrefs.GetInt("3ITEM1") != 0);
        GameInformation.Item2_3 = (PlayerPrefs.GetInt("3ITEM2") != 0);
        GameInformation.Item3_3 = (PlayerPrefs.GetInt("3ITEM3") != 0);
        GameInformation.Item4_3 = (PlayerPrefs.GetInt("3ITEM4") != 0);

        // Stats
        GameInformation.S1_3 = (PlayerPrefs.GetInt("3S1") != 0);
        GameInformation.S2_3 = (PlayerPrefs.GetInt("3S2") != 0);
        GameInformation.S3_3 = (PlayerPrefs.GetInt("3S3") != 0);

        // Resources
        GameInformation.A1_3 = (PlayerPrefs.GetInt("3A1") != 0);
        GameInformation.A2_3 = (PlayerPrefs.GetInt("3A2") != 0);
        GameInformation.A3_3 = (PlayerPrefs.GetInt("3A3") != 0);

        // Defense
        GameInformation.D1_3 = (PlayerPrefs.GetInt("3D1") != 0);
        GameInformation.D2_3 = (PlayerPrefs.GetInt("3D2") != 0);
        GameInformation.D3_3 = (PlayerPrefs.GetInt("3D3") != 0);

        // Levels
        GameInformation.L1P3 = (PlayerPrefs.GetInt("3LEVEL1") != 0);
        GameInformation.L2P3 = (PlayerPrefs.GetInt("3LEVEL2") != 0);
        GameInformation.L3P3 = (PlayerPrefs.GetInt("3LEVEL3") != 0);
        GameInformation.L4P3 = (PlayerPrefs.GetInt("3LEVEL4") != 0);

        Debug.LogError("LoadPlayerThree Executed");
    }

    /// <summary>
    /// Reads just the names into Scan1 to Scan3 and leaves GameInformation untouched, so a scan
    /// never disturbs a loaded slot or the active set.
    /// </summary>
    public static void ScanForSaveGames()
    {
        Debug.LogError("Scanning for savegames...");
        Scan1 = PlayerPrefs.GetString("1PLAYERNAME");
        Scan2 = PlayerPrefs.GetString("2PLAYERNAME");
        Scan3 = PlayerPrefs.GetString("3PLAYERNAME");
    }
}
