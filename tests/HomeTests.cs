// The HomeInstance scene's jobs (J6-J9) and the blacksmith's rules, reached as a user would: a new
// game in slot 1, a restart, Load Game and Load1.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test builds its own GameRun, and so gets its own PlayerPrefs file; only slot 1 is used.
/// </summary>
public class HomeTests
{
    /// <summary>
    /// These are the colour suffixes the shell prints after a level or cost text: red where the
    /// slot falls short of that need, black where it meets it.
    /// </summary>
    private const string Red = " colour RGBA(1.00, 0.00, 0.00, 1.00)", Black = " colour RGBA(0.00, 0.00, 0.00, 1.00)";
    /// <summary>
    /// These are the Craft button as the shell prints it when crafting is refused, and when the
    /// shown weapon is already owned.
    /// </summary>
    private const string Blocked = "button Craft \"Craft\" (can't click)", Made = "button Craft \"Already Crafted\" (can't click)";

    /// <summary>
    /// Restart clears the game's static fields but keeps the PlayerPrefs file, so whatever Load1
    /// shows afterwards came from what was saved, not from values left in memory.
    /// </summary>
    private static GameRun Load(GameRun game) { return game.Restart().Do("click LoadGame", "click Load1"); }

    private static GameRun Home(string name = "Bob", string weapon = "Sword") { return Load(new GameRun().NewGame(name, weapon: weapon)); }

    /// <summary>
    /// Keeps only the screen lines that name a panel or the hub, so a comparison tells which one
    /// alone is open.
    /// </summary>
    private static string[] Panels(GameRun game) { return game.Screen().Split('\n').Where(l => l.EndsWith("Panel") || l == "  Hub").ToArray(); }

    [Fact]
    public void J6_HubShowsTheSlotOpensEachPanelSavesAndQuits()
    {
        // A slot named Torvald plays the Wololo sound once it is loaded.
        Assert.True(Home("Torvald").Printed("[sound] Wololo"));
        // Devmode loads with 9999 wood, blacksmith level 5 and item 4, as checked below.
        var game = Home("Devmode");
        var hub = game.Screen();
        Assert.Contains("text PlayerName: \"Playing as: Devmode\"", hub);
        Assert.Contains("text Difficulty: \"Normal Mode\"", hub);
        Assert.True(GameInformation.Wood == 9999 && GameInformation.BLevel == 5 && GameInformation.Item4);
        foreach (var panel in new[] { "Tutorial", "Blacksmith", "Inventory", "Upgrades", "Tasks", "WorldMap", "Arena" })
        {
            Assert.Equal(new[] { "  " + panel + "Panel" }, Panels(game.Do("click " + panel)));
            Assert.Equal(new[] { "  Hub" }, Panels(game.Do("click Return")));
        }
        Assert.Contains("text Food: \"9999\"", game.Screen());
        // The Devmode values are held only in memory: the file still has the new game's 100 wood
        // until Save writes 9999.
        Assert.Equal(100, PlayerPrefs.GetInt("1WOOD"));
        game.Do("click Save");
        Assert.Equal(9999, PlayerPrefs.GetInt("1WOOD"));
        game.Do("click Quit");
        // Lines were emptied by the restart in Load, so this counts only the saves since loading:
        // from Save and from Quit.
        Assert.Equal(2, game.Lines.Count(l => l.Contains("SavePlayerOne Executed")));
        Assert.True(GameInformation.PlayerName == null && GameInformation.Wood == 0);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J7_CraftTakesTheCostsSavesAndStaysCraftedAfterReload()
    {
        var game = Home(weapon: "Axe").Do("click Blacksmith");
        var recipe = game.Screen();
        // With 100 of each resource every Short Sword need is met, so each shows black and Craft
        // is clickable.
        foreach (var shown in new[] { "Swords = \"Short Sword\"", "LevelNeeded: \"1\"" + Black, "WoodCost: \"30\"" + Black, "StoneCost: \"40\"" + Black,
            "FoodCost: \"10\"" + Black, "Strength: \"1\"", "Speed: \"0.5\"", "ItemNeeded: \"None\"", "button Craft \"Craft\"\n" })
            Assert.Contains(shown, recipe);
        game.Do("click Craft");
        // Costs of 30, 40 and 10 taken from 100 of each leave 70 wood, 60 stone and 90 food.
        Assert.True(GameInformation.S1 && GameInformation.Wood == 70 && GameInformation.Stone == 60 && GameInformation.Food == 90);
        Assert.True(PlayerPrefs.GetInt("1S1") == 1 && PlayerPrefs.GetInt("1WOOD") == 70);
        Assert.Contains(Made, game.Screen());
        Assert.Contains("text Wood: \"70\"", game.Screen());
        Assert.True(game.Printed("[sound] Anvil"));
        // This game began with the Axe, and the Axe category shows its first weapon as already
        // crafted too.
        Assert.Contains(Made, game.Do("set Category Axe").Screen());
        // After a reload from the file the sword is still crafted, since the craft saved 1S1.
        Assert.Contains(Made, Load(game).Do("click Blacksmith").Screen());
    }

    [Fact]
    public void J7_EachUnmetNeedTurnsRedAndBlocksCrafting()
    {
        var game = Home().Do("click Blacksmith");
        // Long Sword needs level 2 against the slot's 1, so only the level is red; its 80 wood is
        // within the 100 owned.
        var level = game.Do("set Swords Long Sword").Screen();
        Assert.Contains("LevelNeeded: \"2\"" + Red, level);
        Assert.Contains("WoodCost: \"80\"" + Black, level);
        Assert.DoesNotContain("PreviousRequired", level);
        Assert.Contains(Blocked, level);
        // Great Sword's 200 wood, 250 stone and 120 food each exceed 100, and it also needs a
        // Whetstone the slot lacks and a previous weapon.
        var all = game.Do("set Swords Great Sword").Screen();
        foreach (var shown in new[] { "WoodCost: \"200\"" + Red, "StoneCost: \"250\"" + Red, "FoodCost: \"120\"" + Red, "ItemNeeded: \"Whetstone\"",
            "image ItemImage shown sprite Whetstone", "text NotObtained", "text PreviousRequired", Blocked })
            Assert.Contains(shown, all);
        Assert.Contains("text PreviousRequired", game.Do("set Category Axe", "set Axes Battle Axe").Screen());
        // Crafting in the Dagger category spends wood, so the Hand Axe's 70 wood turns red while
        // its 30 stone stays black.
        var wood = game.Do("set Category Dagger", "click Craft", "set Category Axe", "set Axes Hand Axe").Screen();
        Assert.Contains("WoodCost: \"70\"" + Red, wood);
        Assert.Contains("StoneCost: \"30\"" + Black, wood);
        Assert.Contains(Blocked, wood);
    }

    [Fact]
    public void J8_InventoryShowsOwnedItemsAndWeapons()
    {
        var game = Home("Devmode", "Dagger").Do("click Inventory");
        var screen = game.Screen();
        foreach (var item in new[] { "InvItem1 shown sprite Whetstone", "InvItem3 shown sprite Dragon Scale", "InvItem4 shown sprite Shadow Gem" })
            Assert.Contains("image " + item + " colour RGBA(1.00, 1.00, 1.00, 1.00)", screen);
        Assert.Contains("button InvD1 \"Knife\"\n", screen);
        Assert.Contains("button InvS1 \"Short Sword\" (can't click) colour RGBA(0.30, 0.30, 0.30, 1.00)", screen);
        // The shell prints a refusal when a button can't be clicked; none here means the owned
        // Knife took the click.
        Assert.False(game.Do("click InvD1").Printed("can't be clicked"));
    }

    [Fact]
    public void J9_WorldMapAndPanelsLoadTheLevelAndTheArena()
    {
        var game = new GameRun().NewGame();
        // Each round reloads from the main menu first, and that restart empties Lines, so Printed
        // sees only that round's scene line.
        foreach (var (panel, button, scene) in new[] { ("WorldMap", "MapTutorial", "Tutorial"), ("WorldMap", "MapArena", "Arena"),
            ("Tutorial", "PlayTutorial", "Tutorial"), ("Arena", "EnterArena", "Arena") })
        {
            Load(game).Do("click " + panel, "click " + button);
            Assert.True(game.Printed("[scene] " + scene));
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }
    }
}
