/*
 * Holds the game's state in static members: an active set (PlayerName, counts, levels, flags) and
 * three parallel slot sets with suffixes 1, 2 and 3. Load fills a slot set from PlayerPrefs,
 * CreateInformationCache then copies the slot named by LoadedSave into the active set, and
 * ClearInformationCache resets the active set to starting values. Load.LoadPlayerOne, Two or Three
 * must therefore run before CreateInformationCache for that slot, or the copy brings in type
 * defaults. Every member is static, so the data belongs to the type and is shared by all code in
 * the process rather than owned by a component instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameInformation : MonoBehaviour
{
    /// <summary>
    /// Active name; null until CreateInformationCache copies a slot in, and set back to null by
    /// ClearInformationCache.
    /// </summary>
    public static string PlayerName { get; set; }
    public static string ActiveWeapon { get; set; }

    /// <summary>
    /// Active resource counts, each copied from the same-named slot property; ClearInformationCache
    /// sets each to 0.
    /// </summary>
    public static int Wood { get; set; }
    public static int Stone { get; set; }
    public static int Food { get; set; }
    public static int Coin { get; set; }

    /// <summary>
    /// Active level values, copied per slot like the counts; ClearInformationCache resets each of
    /// these to 1, not 0.
    /// </summary>
    public static int BLevel { get; set; }
    public static int LLevel { get; set; }
    public static int DLevel { get; set; }
    public static int WLevel { get; set; }
    public static int SLevel { get; set; }
    public static int FLevel { get; set; }

    /// <summary>
    /// Copied per slot and cleared to 0 like the counts.
    /// </summary>
    public static int VV { get; set; }

    /// <summary>
    /// Slot number that CreateInformationCache switches on; nothing in this class writes it, and it
    /// defaults to 0.
    /// </summary>
    public static int LoadedSave { get; set; }

    /// <summary>
    /// Neither cache method copies or clears this or RefreshRate, so both keep their values when
    /// the active slot changes or is cleared.
    /// </summary>
    public static int VSyncAmount { get; set; }

    public static int RefreshRate { get; set; }
    // Item Bought
    public static bool Item1;
    /// <summary>
    /// Item1 above, this field and the S, A, D and L groups below are the active flags, declared as
    /// plain fields; they start false and ClearInformationCache sets each back to false.
    /// </summary>
    public static bool Item2;
    public static bool Item3;
    public static bool Item4;

    // Stats
    public static bool S1;
    public static bool S2;
    public static bool S3;

    // Resources
    public static bool A1;
    public static bool A2;
    public static bool A3;

    // Defense
    public static bool D1;
    public static bool D2;
    public static bool D3;

    // Levels
    public static bool L1;
    public static bool L2;
    public static bool L3;
    public static bool L4;

    //SAVE 1
    public static string PlayerName1 { get; set; }
    /// <summary>
    /// Slot 1 mirror of the active set: Load.LoadPlayerOne fills each property from a key with the
    /// prefix 1 (PlayerName1 from 1PLAYERNAME), and CreateInformationCache reads them when
    /// LoadedSave is 1. Before loading, the strings are null, the ints 0 and the flags false.
    /// </summary>
    public static string ActiveWeapon1 { get; set; }

    public static int Wood1 { get; set; }
    public static int Stone1 { get; set; }
    public static int Food1 { get; set; }
    public static int Coin1 { get; set; }

    public static int BLevel1 { get; set; }
    public static int LLevel1 { get; set; }
    public static int DLevel1 { get; set; }
    public static int WLevel1 { get; set; }
    public static int SLevel1 { get; set; }
    public static int FLevel1 { get; set; }

    public static int VV1 { get; set; }

    // SAVE 1 BOOL
    // Item Bought
    public static bool Item1_1 { get; set; }
    public static bool Item2_1 { get; set; }
    public static bool Item3_1 { get; set; }
    public static bool Item4_1 { get; set; }

    // Stats
    public static bool S1_1 { get; set; }
    public static bool S2_1 { get; set; }
    public static bool S3_1 { get; set; }

    // Resources
    public static bool A1_1 { get; set; }
    public static bool A2_1 { get; set; }
    public static bool A3_1 { get; set; }

    // Defense
    public static bool D1_1 { get; set; }
    public static bool D2_1 { get; set; }
    public static bool D3_1 { get; set; }

    // Levels
    public static bool L1P1 { get; set; }
    /// <summary>
    /// Each slot's level flags use the P form (L1P1) rather than the underscore form, yet map to L1
    /// through L4 just like the other groups map to their active fields.
    /// </summary>
    public static bool L2P1 { get; set; }
    public static bool L3P1 { get; set; }
    public static bool L4P1 { get; set; }

    //SAVE 2
    public static string PlayerName2 { get; set; }
    /// <summary>
    /// Slot 2 set, filled by Load.LoadPlayerTwo from keys with the prefix 2 and copied when
    /// LoadedSave is 2.
    /// </summary>
    public static string ActiveWeapon2 { get; set; }

    public static int Wood2 { get; set; }
    public static int Stone2 { get; set; }
    public static int Food2 { get; set; }
    public static int Coin2 { get; set; }

    public static int BLevel2 { get; set; }
    public static int LLevel2 { get; set; }
    public static int DLevel2 { get; set; }
    public static int WLevel2 { get; set; }
    public static int SLevel2 { get; set; }
    public static int FLevel2 { get; set; }

    public static int VV2 { get; set; }

    // SAVE 2 BOOL
    // Item Bought
    public static bool Item1_2 { get; set; }
    public static bool Item2_2 { get; set; }
    public static bool Item3_2 { get; set; }
    public static bool Item4_2 { get; set; }

    // Stats
    public static bool S1_2 { get; set; }
    public static bool S2_2 { get; set; }
    public static bool S3_2 { get; set; }

    // Resources
    public static bool A1_2 { get; set; }
    public static bool A2_2 { get; set; }
    public static bool A3_2 { get; set; }

    // Defense
    public static bool D1_2 { get; set; }
    public static bool D2_2 { get; set; }
    public static bool D3_2 { get; set; }

    // Levels
    public static bool L1P2 { get; set; }
    public static bool L2P2 { get; set; }
    public static bool L3P2 { get; set; }
    public static bool L4P2 { get; set; }

    //SAVE 3
    public static string PlayerName3 { get; set; }
    /// <summary>
    /// Slot 3 set, filled by Load.LoadPlayerThree from keys with the prefix 3 and copied when
    /// LoadedSave is 3.
    /// </summary>
    public static string ActiveWeapon3 { get; set; }

    public static int Wood3 { get; set; }
    public static int Stone3 { get; set; }
    public static int Food3 { get; set; }
    public static int Coin3 { get; set; }

    public static int BLevel3 { get; set; }
    public static int LLevel3 { get; set; }
    public static int DLevel3 { get; set; }
    public static int WLevel3 { get; set; }
    public static int SLevel3 { get; set; }
    public static int FLevel3 { get; set; }

    public static int VV3 { get; set; }

    // SAVE 3 BOOL
    // Item Bought
    public static bool Item1_3 { get; set; }
    public static bool Item2_3 { get; set; }
    public static bool Item3_3 { get; set; }
    public static bool Item4_3 { get; set; }

    // Stats
    public static bool S1_3 { get; set; }
    public static bool S2_3 { get; set; }
    public static bool S3_3 { get; set; }

    // Resources
    public static bool A1_3 { get; set; }
    public static bool A2_3 { get; set; }
    public static bool A3_3 { get; set; }

    // Defense
    public static bool D1_3 { get; set; }
    public static bool D2_3 { get; set; }
    public static bool D3_3 { get; set; }

    // Levels
    public static bool L1P3 { get; set; }
    public static bool L2P3 { get; set; }
    public static bool L3P3 { get; set; }
    public static bool L4P3 { get; set; }

    /// <summary>
    /// Keeps the GameObject carrying this component alive across scene changes; the static members
    /// persist regardless, as they do not live on the instance.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    /// <summary>
    /// Copies one slot into the active set member by member. Example: with LoadedSave = 2 and Wood2
    /// = 40, Wood becomes 40 and Item1 takes Item1_2. The assignments copy values (and strings are
    /// immutable), so later changes to Wood do not alter Wood2, and a slot that was never loaded
    /// copies in a null name, 0 levels and false flags.
    /// </summary>
    public static void CreateInformationCache()
    {
        // There is no default branch, so a LoadedSave outside 1 to 3, including the default 0,
        // leaves every active member as it was rather than clearing it.
        switch(LoadedSave)
        {
            // Each case assigns the same 30 active members in the same order as
            // ClearInformationCache, so a new member has to be added to all three cases and to
            // that method to stay in step.
            case 1:
                PlayerName = GameInformation.PlayerName1;
                ActiveWeapon = GameInformation.ActiveWeapon1;
                Wood = GameInformation.Wood1;
                Stone = GameInformation.Stone1;
                Food = GameInformation.Food1;
                Coin = GameInformation.Coin1;

                BLevel = GameInformation.BLevel1;
                LLevel = GameInformation.LLevel1;
                DLevel = GameInformation.DLevel1;
                WLevel = GameInformation.WLevel1;
                SLevel = GameInformation.SLevel1;
                FLevel = GameInformation.FLevel1;

                VV = GameInformation.VV1;

                // Item Bought
                Item1 = GameInformation.Item1_1;
                Item2 = GameInformation.Item2_1;
                Item3 = GameInformation.Item3_1;
                Item4 = GameInformation.Item4_1;

                // Stats
                GameInformation.S1 = GameInformation.S1_1;
                GameInformation.S2 = GameInformation.S2_1;
                GameInformation.S3 = GameInformation.S3_1;

                // Resources
                GameInformation.A1 = GameInformation.A1_1;
                GameInformation.A2 = GameInformation.A2_1;
                GameInformation.A3 = GameInformation.A3_1;

                // Defense
                GameInformation.D1 = GameInformation.D1_1;
                GameInformation.D2 = GameInformation.D2_1;
                GameInformation.D3 = GameInformation.D3_1;

                // Levels
                GameInformation.L1 = GameInformation.L1P1;
                GameInformation.L2 = GameInformation.L2P1;
                GameInformation.L3 = GameInformation.L3P1;
                GameInformation.L4 = GameInformation.L4P1;
                break;
            case 2:
                PlayerName = GameInformation.PlayerName2;
                ActiveWeapon = GameInformation.ActiveWeapon2;
                Wood = GameInformation.Wood2;
                Stone = GameInformation.Stone2;
                Food = GameInformation.Food2;
                Coin = GameInformation.Coin2;

                BLevel = GameInformation.BLevel2;
                LLevel = GameInformation.LLevel2;
                DLevel = GameInformation.DLevel2;
                WLevel = GameInformation.WLevel2;
                SLevel = GameInformation.SLevel2;
                FLevel = GameInformation.FLevel2;

                VV = GameInformation.VV2;

                // Item Bought
                Item1 = GameInformation.Item1_2;
                Item2 = GameInformation.Item2_2;
                Item3 = GameInformation.Item3_2;
                Item4 = GameInformation.Item4_2;

                // Stats
                GameInformation.S1 = GameInformation.S1_2;
                GameInformation.S2 = GameInformation.S2_2;
                GameInformation.S3 = GameInformation.S3_2;

                // Resources
                GameInformation.A1 = GameInformation.A1_2;
                GameInformation.A2 = GameInformation.A2_2;
                GameInformation.A3 = GameInformation.A3_2;

                // Defense
                GameInformation.D1 = GameInformation.D1_2;
                GameInformation.D2 = GameInformation.D2_2;
                GameInformation.D3 = GameInformation.D3_2;

                // Levels
                GameInformation.L1 = GameInformation.L1P2;
                GameInformation.L2 = GameInformation.L2P2;
                GameInformation.L3 = GameInformation.L3P2;
                GameInformation.L4 = GameInformation.L4P2;
                break;
            case 3:
                PlayerName = GameInformation.PlayerName3;
                ActiveWeapon = GameInformation.ActiveWeapon3;
                Wood = GameInformation.Wood3;
                Stone = GameInformation.Stone3;
                Food = GameInformation.Food3;
                Coin = GameInformation.Coin3;

                BLevel = GameInformation.BLevel3;
                LLevel = GameInformation.LLevel3;
                DLevel = GameInformation.DLevel3;
                WLevel = GameInformation.WLevel3;
                SLevel = GameInformation.SLevel3;
                FLevel = GameInformation.FLevel3;

                VV = GameInformation.VV3;

                // Item Bought
                Item1 = GameInformation.Item1_3;
                Item2 = GameInformation.Item2_3;
                Item3 = GameInformation.Item3_3;
                Item4 = GameInformation.Item4_3;

                // Stats
                GameInformation.S1 = GameInformation.S1_3;
                GameInformation.S2 = GameInformation.S2_3;
                GameInformation.S3 = GameInformation.S3_3;

                // Resources
                GameInformation.A1 = GameInformation.A1_3;
                GameInformation.A2 = GameInformation.A2_3;
                GameInformation.A3 = GameInformation.A3_3;

                // Defense
                GameInformation.D1 = GameInformation.D1_3;
                GameInformation.D2 = GameInformation.D2_3;
                GameInformation.D3 = GameInformation.D3_3;

                // Levels
                GameInformation.L1 = GameInformation.L1P3;
                GameInformation.L2 = GameInformation.L2P3;
                GameInformation.L3 = GameInformation.L3P3;
                GameInformation.L4 = GameInformation.L4P3;
                break;
        }
    }

    /// <summary>
    /// Resets the 30 active members to start values: null strings, zero counts and VV, false flags
    /// and 1 for each level. It touches no slot property and not LoadedSave, so calling
    /// CreateInformationCache afterwards with the same LoadedSave brings the slot's values back.
    /// </summary>
    public static void ClearInformationCache()
    {
        PlayerName = null;
        ActiveWeapon = null;
        Wood = 0;
        Stone = 0;
        Food = 0;
        Coin = 0;

        // Levels restart at 1, while every other number here restarts at 0.
        BLevel = 1;
        LLevel = 1;
        DLevel = 1;
        WLevel = 1;
        SLevel = 1;
        FLevel = 1;

        VV = 0;

        // Item Bought
        GameInformation.Item1 = false;
        GameInformation.Item2 = false;
        GameInformation.Item3 = false;
        GameInformation.Item4 = false;

        // Stats
        GameInformation.S1 = false;
        GameInformation.S2 = false;
        GameInformation.S3 = false;

        // Resources
        GameInformation.A1 = false;
        GameInformation.A2 = false;
        GameInformation.A3 = false;

        // Defense
        GameInformation.D1 = false;
        GameInformation.D2 = false;
        GameInformation.D3 = false;

        // Levels
        GameInformation.L1 = false;
        GameInformation.L2 = false;
        GameInformation.L3 = false;
        GameInformation.L4 = false;
    }
}
