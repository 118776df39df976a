// The main menu's jobs (J1 to J5, J18), driven through the MainMenu scene as a user would.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test builds a GameRun, feeds it user-style commands through Do, and checks three kinds of
/// evidence: lines it printed, the textual Screen description, and values left in PlayerPrefs and
/// the static GameInformation fields. Restart shows what survives a new start, so persistence is
/// judged by PlayerPrefs rather than by in-memory state. NewGame prepares a saved slot before the
/// menu is exercised. The last two tests call LoadScene, Save and Load directly instead of
/// clicking.
/// </summary>
public class MainMenuTests
{
    [Fact]
    public void FirstStartWritesTheDefaultsOnceAndQuitAsksFirst()
    {
        var game = new GameRun();
        Assert.True(game.Printed("Initialization Complete"));
        // Expected values pair with keys by position: FIRSTSTART 1, CONTROLOPACITY 170, CAMERAMODE
        // 0, ARENASOUND 1.
        Assert.Equal(new[] { 1, 170, 0, 1 }, new[] { "FIRSTSTART", "CONTROLOPACITY", "CAMERAMODE", "ARENASOUND" }.Select(key => PlayerPrefs.GetInt(key)));
        game.Do("click Options", "set Opacity 90", "click Back").Restart();
        // After the restart FIRSTSTART is already set, so the initialization message must not
        // appear again and the opacity of 90 must not be reset to 170.
        Assert.False(game.Printed("Initialization Complete"));
        Assert.Equal(90, PlayerPrefs.GetInt("CONTROLOPACITY"));

        game.Do("click Credits", "click Link", "click CloseCredits");
        Assert.True(game.Printed("[open url] https://example.com/credits"));
        // No must leave the shell running and return to the menu with NewGame visible again.
        game.Do("click Quit", "click No");
        Assert.False(game.Shell.Quit);
        Assert.Contains("button NewGame", game.Screen());
        game.Do("click Quit", "click Yes");
        Assert.True(game.Shell.Quit);
    }

    [Fact]
    public void NewGameWritesTheSlotAndStartsTheTutorial()
    {
        var game = new GameRun().NewGame("Alice", 1);
        // Next with an empty name field is expected to be refused, and the refusal shows up as a
        // printed line rather than an exception.
        game.Restart().Do("click NewGame", "click Next");
        Assert.True(game.Printed("Next can't be clicked now"));
        game.Do("type NameField Bob", "click Next");
        // Slot1 already holds Alice from NewGame, so Bob goes into Slot2 and slot 1 must stay
        // untouched.
        Assert.Contains("button Slot1 \"Alice\"", game.Screen());
        game.Do("click Slot2", "click Death", "click Axe");

        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Assert.Equal(2, GameInformation.LoadedSave);
        // Keys are the slot number prefixed to the field name, so slot 2 uses 2PLAYERNAME, 2WOOD
        // and so on; choosing the Axe gives weapon A1 with its owned flag 1 and starting wood of
        // 100.
        Assert.Equal(("Bob", "Death", "A1", 1, 100), (PlayerPrefs.GetString("2PLAYERNAME"), PlayerPrefs.GetString("2DIFFICULTY"),
            PlayerPrefs.GetString("2ACTIVEWEAPON"), PlayerPrefs.GetInt("2A1"), PlayerPrefs.GetInt("2WOOD")));
        Assert.Equal("Alice", PlayerPrefs.GetString("1PLAYERNAME"));
    }

    [Fact]
    public void OnlySavedSlotsLoadAndLoadingOpensTheHome()
    {
        var game = new GameRun().NewGame("Alice", 2, "Easy", "Dagger").Restart();
        game.Do("click LoadGame", "click Load1");
        // Slot 1 was never saved in this run, so its load button is disabled while Load2 shows the
        // saved name.
        Assert.True(game.Printed("Load1 can't be clicked now"));
        Assert.Contains("button Load2 \"Alice\"", game.Screen());
        game.Do("click Load2");

        Assert.Equal("HomeInstance", SceneManager.GetActiveScene().name);
        // Dagger maps to weapon D1, and loading sets both the active weapon and the D1 owned flag.
        Assert.Equal(("Alice", "D1", 100), (GameInformation.PlayerName, GameInformation.ActiveWeapon, GameInformation.Wood));
        Assert.True(GameInformation.D1);
    }

    [Fact]
    public void OptionsAreKeptAndShownAgainAfterARestart()
    {
        var game = new GameRun().Do("click Options");
        Assert.Contains("text Quality: \"High\"", game.Screen());
        // Three clicks up on each list run past its top, so at least one click of each triple must
        // be refused.
        game.Do("click QualityUp", "click QualityUp", "click QualityUp", "click ModeUp", "click ModeUp", "click ModeUp",
            "set Opacity 40", "set ArenaSound off", "click Back");
        Assert.True(game.Printed("QualityUp can't be clicked now"));
        Assert.True(game.Printed("ModeUp can't be clicked now"));

        var screen = game.Restart().Do("click Options").Screen();
        foreach (var shown in new[] { "text Quality: \"Ultra\"", "button QualityUp \">\" (can't click)", "text CameraMode: \"Responsive\"",
            "button ModeUp \">\" (can't click)", "slider Opacity = 40", "toggle ArenaSound = off" })
            Assert.Contains(shown, screen);
        // Five steps down go from Ultra to Very Low and take the camera mode to 0, where both down
        // buttons become disabled.
        for (int i = 0; i < 5; i++)
            game.Do("click QualityDown", "click ModeDown");
        screen = game.Screen();
        Assert.Contains("text Quality: \"Very Low\"", screen);
        Assert.Contains("button QualityDown \"<\" (can't click)", screen);
        Assert.Contains("button ModeDown \"<\" (can't click)", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("CAMERAMODE"));
    }

    [Fact]
    public void LoadingReportsProgressPutsTimeBackAndFadesIn()
    {
        var game = new GameRun().NewGame();
        // Time is frozen first to show that starting a load restores timeScale to 1.
        Time.timeScale = 0;
        var loader = game.Find<LoadScene>("Loader");
        loader.StartLoadingRemote("HomeInstance");
        // Progress reads 90 right after the call, and the scene only switches on the next frame.
        Assert.Equal((90, 1f), (loader.LoadProgress, Time.timeScale));
        game.Shell.Frames(1);
        Assert.Equal("HomeInstance", SceneManager.GetActiveScene().name);
        // The black overlay begins nearly opaque and has faded to zero after 1.5 seconds.
        Assert.Contains("drawn: texture BlackScreen alpha 0.9", game.Screen());
        game.Do("wait 1.5");
        Assert.Contains("drawn: texture BlackScreen alpha 0.00", game.Screen());
    }

    [Fact]
    public void SlotsGoThroughPlayerPrefsAndBack()
    {
        new GameRun();
        // Each tuple pairs a slot's save with its load so the loop can index them with slot - 1.
        var slots = new (System.Action save, System.Action load)[] { (Save.SavePlayerOne, Load.LoadPlayerOne), (Save.SavePlayerTwo, Load.LoadPlayerTwo), (Save.SavePlayerThree, Load.LoadPlayerThree) };
        for (int slot = 1; slot <= 3; slot++)
        {
            GameInformation.PlayerName = "P" + slot;
            GameInformation.ActiveWeapon = "S2";
            GameInformation.Wood = 10 * slot;
            GameInformation.BLevel = slot;
            GameInformation.Item3 = GameInformation.A2 = GameInformation.L2 = true;
            slots[slot - 1].save();
            // Clearing resets the flags, so the later load, LoadedSave and CreateInformationCache
            // steps are what must bring the values back.
            GameInformation.ClearInformationCache();
            Assert.False(GameInformation.Item3);
            slots[slot - 1].load();
            GameInformation.LoadedSave = slot;
            GameInformation.CreateInformationCache();
            Assert.Equal(("P" + slot, "S2", 10 * slot, slot), (GameInformation.PlayerName, GameInformation.ActiveWeapon, GameInformation.Wood, GameInformation.BLevel));
            // S1 was never set, so it must stay false: only flags saved as true come back true.
            Assert.True(GameInformation.Item3 && GameInformation.A2 && GameInformation.L2 && !GameInformation.S1);
        }

        Save.NewSaveThree();
        // A fresh third slot has the starting values: S2 not owned, 100 wood, NORMAL difficulty.
        Assert.Equal((0, 100, "NORMAL"), (PlayerPrefs.GetInt("3S2"), PlayerPrefs.GetInt("3WOOD"), PlayerPrefs.GetString("3DIFFICULTY")));
        GameInformation.PlayerName1 = "A";
        GameInformation.PlayerName2 = "B";
        GameInformation.PlayerName3 = "";
        Save.SaveAll();
        Load.ScanForSaveGames();
        // The scan reads names back as saved, including the empty third one.
        Assert.Equal(("A", "B", ""), (Load.Scan1, Load.Scan2, Load.Scan3));
        GameInformation.PlayerName = "Demo";
        Save.Demonstratie();
        Load.LoadAll();
        // Demonstratie writes the current name into every slot, so LoadAll reads Demo back for all
        // three.
        Assert.Equal(("Demo", "Demo", "Demo"), (GameInformation.PlayerName1, GameInformation.PlayerName2, GameInformation.PlayerName3));
    }
}
