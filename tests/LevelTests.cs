// The level's jobs (J10 to J16, J19) in the Tutorial scene that the host builds, and the rules they
// rest on.
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so each test has its own GameRun and PlayerPrefs file
/// and begins with a new game in slot 1.
/// </summary>
public class LevelTests
{
    private readonly GameRun game = new GameRun();
    private Player player;

    /// <summary>
    /// NewGame leaves the run in the Tutorial level, where the player object is then looked up by
    /// name.
    /// </summary>
    private void Start(string difficulty = "Normal", string weapon = "Sword")
    {
        game.NewGame(difficulty: difficulty, weapon: weapon);
        player = game.Find<Player>("Player");
    }

    /// <summary>
    /// Moves the player straight to x at height 1, without walking there.
    /// </summary>
    private void PlaceAt(float x) { player.transform.position = new Vector3(x, 1, 0); }

    /// <summary>
    /// Passed to TakeDamage as the source of a hit, so a hit dealt directly by the test counts as a
    /// swing of the player's weapon.
    /// </summary>
    private GameObject Hitbox { get { return player.transform.FindChild("AttackCollider").gameObject; } }

    [Fact]
    public void ThePlayerTakesWeaponAndHealthFromTheSlotAndAttacksAtTheWeaponsPace()
    {
        Start("Easy", "Dagger");
        // Easy gives 200 health instead of Normal's 150, and the dagger sets damage 1 and speed
        // 0.3.
        Assert.Equal((200, 200, 1, 0.3f), (player.MaxHealth, player.Health, player._Damage, player._Speed));
        // Only the chosen weapon, D1, is among the weapon holder's children.
        Assert.Equal(new[] { "D1" }, player.WeaponParent.GetComponentsInChildren<WeaponCache>().Select(w => w.name));
        Assert.Equal(1.5f, player.Animator.Parameters["AttackSpeedMultiplier"]);

        // Two presses of N after a run to the right don't yet bring the Break sound; holding
        // Attack for 0.3 s more does.
        game.Do("press Right", "wait 1", "release Right", "key N", "key N", "wait 0.4");
        Assert.False(game.Printed("[sound] Break"));
        game.Do("press Attack", "wait 0.3");
        Assert.True(game.Printed("[sound] Break"));
        // Clearing here means the footstep below comes from the jump's landing, not the earlier
        // run.
        game.Lines.Clear();
        game.Do("press Jump", "wait 1");
        Assert.True(game.Printed("[sound] Footstep1"));
        var dust = Engine.SceneObjects().Where(g => g.name == "Dust(Clone)").ToList();
        Assert.NotEmpty(dust);
        // Every dust cloud is placed at y 0.25, to three decimals.
        Assert.All(dust, d => Assert.Equal(0.25, d.transform.position.y, 3));
    }

    [Fact]
    public void HazardsHurtAndKnockBackOncePerInvulnerabilityWithBarFlashAndFloatingDamage()
    {
        Start();
        // From 20.6 the next step right meets a hazard doing 10, taking the Normal 150 to 140.
        PlaceAt(20.6f);
        game.Do("press Right", "wait 0.05");
        Assert.Equal(140, player.Health);
        var screen = game.Screen();
        Assert.Contains("drawn: text \"-10\"", screen);
        Assert.Contains("image DamageFlash shown sprite none colour RGBA(0.70, 0.14, 0.00, 0.52)", screen);
        Assert.Contains("world: HealthBarForeground", screen);
        // The bar's scale is the health fraction: 140 / 150 = 0.933, printed as 0.93.
        Assert.Contains("scale (0.93, 1, 1)", screen);
        game.Do("wait 0.3");
        // The knockback has pushed the player back left of 20.
        Assert.True(player.transform.position.x < 20);
        game.Do("wait 0.6", "release Right");
        // Health is still 140 after 0.9 s more running into the hazard, so it hurt only once
        // during the invulnerable time.
        Assert.Equal(140, player.Health);

        foreach (var (x, health) in new[] { (30.2f, 125), (36.2f, 115) })
        {
            // Waiting 1.2 s first lets invulnerability end, so the hazards at 30.2 and 36.2 take
            // 15 and then 10.
            game.Do("wait 1.2");
            PlaceAt(x);
            game.Do("wait 0.3");
            Assert.Equal(health, player.Health);
        }
    }

    [Fact]
    public void HealingIsCappedAndTheJumpPlatformThrowsThePlayerUp()
    {
        Start();
        // Down to 120 before the pack, its 75 would reach 195; health is capped at 150, though the
        // text still shows +75.
        player.TakeDamage(30, null);
        PlaceAt(24.5f);
        game.Do("wait 0.2", "press Right", "wait 0.3");
        Assert.Equal(150, player.Health);
        Assert.False(game.Find<GiveHealth>("HealthPack").gameObject.activeSelf);
        Assert.Contains("drawn: text \"+75\"", game.Screen());

        PlaceAt(41.5f);
        game.Do("wait 0.5");
        Assert.True(game.Printed("[sound] Boing"));
        Assert.True(player.transform.position.y > 5);
    }

    [Fact]
    public void DeathBringsThePlayerBackAtTheLastCheckpointWithItsHealthPacks()
    {
        Start();
        // 150 is all of Normal's health, so this one hit kills.
        player.TakeDamage(150, null);
        Assert.True(player.IsDead);
        Assert.True(game.Printed("[sound] PlayerDeath"));
        game.Do("wait 1.6");
        // After 1.6 s the player is back at the level's start x of 2 with full health.
        Assert.Equal((2f, 150), (player.transform.position.x, player.Health));

        PlaceAt(53);
        // Running right from 53 takes HealthPack2 within 1.3 s, and the player is dead by 1.9 s.
        game.Do("press Right", "wait 1.3");
        Assert.False(game.Find<GiveHealth>("HealthPack2").gameObject.activeSelf);
        game.Do("wait 0.6");
        Assert.True(player.IsDead);
        game.Do("release Right", "wait 1.6");
        Assert.False(player.IsDead);
        // This time the player comes back at 53, height 1, and the pack taken before dying is back
        // too.
        Assert.Equal((53f, 1f, 150), (player.transform.position.x, player.transform.position.y, player.Health));
        Assert.True(game.Find<GiveHealth>("HealthPack2").gameObject.activeSelf);
    }

    [Fact]
    public void EnemiesHurtOnTouchAndPayTheirFoodWhenTheSwingsKillThem()
    {
        Start();
        PlaceAt(102);
        game.Do("wait 0.1");
        // Touching the enemy at 102 costs 10.
        Assert.Equal(140, player.Health);

        PlaceAt(58.4f);
        var frog = game.Find<FrogAI>("Frog");
        // One swing leaves the frog at 1 health; the kills then come from direct hits with the
        // Hitbox as source: 1 more for the frog, 3 for the bull, 2 for the insect.
        game.Do("key N", "wait 0.2");
        Assert.Equal(1, frog.Health);
        frog.TakeDamage(1, Hitbox);
        var bull = game.Find<BullAIOverhaul>("Bull");
        var insect = game.Find<InsectAI>("Insect");
        for (int i = 0; i < 3; i++)
            bull.TakeDamage(1, Hitbox);
        for (int i = 0; i < 2; i++)
            insect.TakeDamage(1, Hitbox);
        game.Do("wait 0.1");

        Assert.True(frog.IsDead && bull.IsDead && insect.IsDead);
        // The three kills pay 35 food in all, one of them 15, so the shown food is 100 + 35 = 135.
        Assert.Equal(35, game.Find<ResourceCacheAndOverlay>("Canvas").GatheredFood);
        var screen = game.Screen();
        Assert.Contains("text Food: \"135\"", screen);
        Assert.Contains("drawn: text \"+15 Food!\"", screen);
    }

    [Fact]
    public void LandingOnTheFrogOrTheInsectThrowsThePlayerUpUnhurtWhileTheFrogsSideHurts()
    {
        Start();
        var frog = game.Find<FrogAI>("Frog");
        var body = player.GetComponent<CharacterController2D>();
        // The throw back is 6 times the speed across, kept between 5 and 10: 10 for a player running
        // onto the frog, 5 for a still one dropped on the insect.
        foreach (var (x, onFrog, throwBack) in new[] { (60f, true, -10f), (103f, false, -5f) })
        {
            player.transform.position = new Vector3(x, 4, 0);
            // Zeroing the force starts each drop from rest, so any sideways speed comes only from
            // the held Right key.
            body.SetForce(new Vector2(0, 0));
            game.Do(onFrog ? "press Right" : "release Right");
            // Steps 16 ms frames until the body moves upward, for at most 60 frames, about 0.96 s.
            for (int frame = 0; frame < 60 && body.Velocity.y <= 0; frame++)
                game.Do("wait 0.016");
            Assert.Equal(throwBack, body.Velocity.x);
            game.Do("release Right", "wait 0.2");
            Assert.Equal(150, player.Health);
            // Only the frog that was landed on is stunned; the insect round leaves it unstunned.
            Assert.Equal(onFrog, frog.Animator.Parameters["_Stunned"]);
        }
        Assert.False(game.Printed("[sound] PlayerHit"));

        // Beside the frog rather than on top, the player loses 10.
        PlaceAt(59);
        game.Do("wait 0.1");
        Assert.Equal(140, player.Health);
    }

    [Fact]
    public void APoisonBoltTicksUntilItRunsOutOrThePlayerIsHealed()
    {
        Start();
        var insect = game.Find<InsectAI>("Insect");
        var poison = player.GetComponent<PoisonDamage>();
        void Bolt()
        {
            PlaceAt(24.3f);
            // The bolt starts 1.8 units left of the player and flies right, so it hits within the
            // 0.3 s wait.
            Object.Instantiate(insect.Projectile, new Vector3(22.5f, 1, 0), Quaternion.identity).Initialize(insect.gameObject, Vector2.right, default);
            game.Do("wait 0.3");
        }

        Bolt();
        // The hit takes 5 from 150, and the green flash is the poison's, not the red damage flash.
        Assert.Equal(145, player.Health);
        Assert.Contains("image DamageFlash shown sprite none colour RGBA(0.02, 0.28, 0.00, 0.28)", game.Screen());
        game.Do("wait 7.5");
        // Over 7.5 s the poison takes 8 more, from 145 to 137, and then stops by itself.
        Assert.Equal(137, player.Health);
        Assert.False(poison.PoisonActive);
        Assert.True(game.Printed("[sound] PoisonSplat"));

        Bolt();
        game.Do("wait 1.5");
        // From 137 the second hit leaves 132, and the poison has taken 2 more by 130.
        Assert.Equal(130, player.Health);
        PlaceAt(24.9f);
        // Running right from 24.9 takes a health pack: 130 + 75 is capped at 150, and nothing more
        // is lost over the next 3 s.
        game.Do("press Right", "wait 0.3", "release Right", "wait 3");
        Assert.Equal(150, player.Health);
        Assert.False(poison.PoisonActive);
    }

    [Fact]
    public void BreakablesNeedTwoSwingsAndTheRelicRecordsItsItem()
    {
        Start();
        var cache = game.Find<ResourceCacheAndOverlay>("Canvas");
        // The spikes hit the rock for 5 with the spikes as source; the single swing at 10 below
        // leaves it standing, so that hit did not count towards breaking it.
        game.Find<ResourceEditLocal>("StoneRock").TakeDamage(5, game.Find<Spikes>("Spikes").gameObject);
        PlaceAt(7);
        game.Do("key N", "wait 0.6");
        Assert.True(game.Find<ResourceEditLocal>("WoodCrate").gameObject.activeSelf);
        // The second swing breaks the crate at 7 for 5 wood.
        game.Do("key N", "wait 0.4");
        Assert.Equal(5, cache.GatheredWood);
        Assert.Contains("drawn: text \"+5 Wood!\"", game.Screen());

        PlaceAt(10);
        game.Do("key N", "wait 0.6");
        Assert.True(game.Find<ResourceEditLocal>("StoneRock").gameObject.activeSelf);
        PlaceAt(16);
        // Two swings at 16 break a breakable that gives IronOre as item 2 and 2 wood, taking the
        // gathered wood to 7.
        game.Do("key N", "wait 0.6", "key N", "wait 0.4");
        Assert.Equal(("Item2", 7), (cache.SName, cache.GatheredWood));
        Assert.Contains("image Item shown sprite IronOre", game.Screen());

        PlaceAt(108.5f);
        game.Do("press Right", "wait 0.3");
        Assert.True(game.Printed("[sound] RelicCollect"));
        // The relic at 108.5 replaces item 2 with item 1, the Whetstone, and the shown wood is 100
        // + 7 = 107.
        Assert.Equal(("Item1", "Whetstone"), (cache.SName, cache.SDisplay));
        var screen = game.Screen();
        Assert.Contains("text Wood: \"107\"", screen);
        Assert.Contains("image Item shown sprite Whetstone", screen);
    }

    [Fact]
    public void FinishingTheLevelShowsTheTotalsAndTheItemSavesAndContinuesHome()
    {
        Start();
        PlaceAt(7);
        game.Do("key N", "wait 0.6", "key N", "wait 0.4");
        PlaceAt(108.5f);
        game.Do("press Right", "wait 0.3", "release Right");
        PlaceAt(121.2f);
        game.Do("wait 0.1");

        // Reaching the level end at 121.2 stops time.
        Assert.Equal(0, Time.timeScale);
        var screen = game.Screen();
        foreach (var shown in new[] { "text GatheredWood: \"+5\"", "text TotalWood: \"105\"", "text SpecialItem: \"Whetstone\"",
            "image SpecialImage shown sprite Whetstone", "button Continue \"Continue\"\n" })
            Assert.Contains(shown, screen);
        Assert.DoesNotContain("AlreadyObtained", screen);
        // Finishing saves the totals: level 1 done, 100 + 5 wood, the Whetstone owned, and no coin
        // for level 1.
        Assert.Equal(new[] { 1, 105, 1, 0 }, new[] { "1LEVEL1", "1WOOD", "1ITEM1", "1COIN" }.Select(key => PlayerPrefs.GetInt(key)));
        game.Do("click Continue");
        Assert.Equal(("HomeInstance", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }

    [Fact]
    public void ACoinComesWithLevelTwoAndAnItemAlreadyOwnedShowsThePanel()
    {
        Start();
        // The slot already owns item 1, and the level end is set to count as level 2 instead.
        GameInformation.Item1 = true;
        game.Find<LevelCompleted>("LevelEnd").selection = LevelCompleted.LevelToComplete.L2;
        PlaceAt(108.5f);
        game.Do("press Right", "wait 0.3", "release Right");
        PlaceAt(121.2f);
        game.Do("wait 0.1");
        Assert.Contains("text AlreadyObtainedText", game.Screen());
        // Level 2 gives a coin and marks 1LEVEL2, while 1LEVEL1 stays unset.
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("1COIN"), PlayerPrefs.GetInt("1LEVEL2"), PlayerPrefs.GetInt("1LEVEL1")));
    }

    [Fact]
    public void PauseStopsTimeAndEachWayOutAsksFirst()
    {
        Start();
        game.Do("click Pause", "press Right", "wait 0.5");
        // With time stopped the player stays at the start x of 2, though Right is held.
        Assert.Equal((0f, 2f), (Time.timeScale, player.transform.position.x));
        Assert.Contains("text PlayingAs: \"Playing as: Alice\"", game.Screen());
        game.Do("click Resume", "wait 0.3", "release Right");
        Assert.True(Time.timeScale == 1 && player.transform.position.x > 2);

        game.Do("click Pause", "click Restart");
        Assert.Contains("text Warning: \"Are you sure you want to restart", game.Screen());
        game.Do("click Decline");
        Assert.Contains("button Resume", game.Screen());
        game.Do("click Restart", "click Confirm");
        // Confirming the restart reloads the level, so its scene line appears a second time after
        // the one from the new game.
        Assert.Equal(2, game.Lines.Count(l => l == "[scene] Tutorial"));
        game.Do("click Pause", "click Town", "click Confirm");
        Assert.Equal(("HomeInstance", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
        game.Do("click WorldMap", "click MapTutorial", "click Pause", "click ToMainMenu", "click Confirm");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // Leaving to the main menu clears the player's name from GameInformation.
        Assert.Null(GameInformation.PlayerName);
    }

    [Fact]
    public void TheCameraFollowsAndShakesEffectsGoAndTheTripwireRemovesTheBoulder()
    {
        Start();
        var camera = game.Find<Camera>("Main Camera").transform;
        player.TakeDamage(10, null);
        game.Do("wait 0.05");
        // Taking damage shakes the camera off its local origin and spawns an Ouch effect; both are
        // gone 0.6 s later.
        Assert.NotEqual(0, camera.localPosition.x);
        Assert.Contains(Engine.SceneObjects(), g => g.name == "Ouch(Clone)");
        game.Do("wait 0.6");
        Assert.Equal((0f, 0f), (camera.localPosition.x, camera.localPosition.y));
        // Once still, the camera sits over the player, 2 above.
        Assert.Equal(player.transform.position.x, camera.position.x);
        Assert.Equal(player.transform.position.y + 2, camera.position.y);
        Assert.DoesNotContain(Engine.SceneObjects(), g => g.name == "Ouch(Clone)");

        PlaceAt(113);
        game.Do("press Right", "wait 0.3");
        // Running over the tripwire at 113 removes both it and the boulder.
        Assert.DoesNotContain(Engine.SceneObjects(), g => g.name == "Boulder" || g.name == "Tripwire");

        var path = game.Find<PathDefinition>("PatrolPath");
        var walk = path.GetPathEnumerator();
        // Drops the first nine characters of each point's name, leaving its number; the walk goes
        // 1, 2, 3 and back, giving 123212.
        var names = Enumerable.Range(0, 6).Select(i => { walk.MoveNext(); return walk.Current.name.Substring(9); });
        Assert.Equal("123212", string.Concat(names));
        Gizmos.Lines.Clear();
        path.OnDrawGizmos();
        // Three path points draw two gizmo lines between them.
        Assert.Equal(2, Gizmos.Lines.Count);
    }

    [Fact]
    public void TheDebugObjectForcesItsWeaponAndCameraModeAndShowsItsPanel()
    {
        // Reset in finally so the debug object stays out of any level started after this one, even
        // when Start throws.
        LevelScene.DebugWeapon = "D3";
        try
        {
            Start();
        }
        finally
        {
            LevelScene.DebugWeapon = null;
        }
        // The debug weapon D3 is made active, the player's weapon type follows it, and camera mode
        // 1 is saved.
        Assert.Equal(("D3", "D", 1), (GameInformation.ActiveWeapon, player._WeaponType, PlayerPrefs.GetInt("CAMERAMODE")));
        Assert.Contains("text DebugText: \"DEBUG\"", game.Screen());
        Assert.True(game.Printed("DEBUG SCRIPT ACTIVE!"));
    }
}
