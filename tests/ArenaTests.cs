// The arena's job (J17) in the Arena scene that the host builds, reached from the home's world map.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ArenaTests
{
    /// <summary>
    /// xUnit builds a new ArenaTests for each test, so every test drives its own GameRun.
    /// </summary>
    private readonly GameRun game = new GameRun();
    private Player player;

    // Seed 2 makes wave 1 a bull and a frog, seed 8 a frog and an insect.
    private ArenaManager Enter(int seed, int slot = 1)
    {
        // The run is restarted and the slot loaded again before the world map opens, so the arena
        // runs in a game loaded from that slot.
        game.NewGame(slot: slot).Restart().Do("click LoadGame", "click Load" + slot, "click WorldMap");
        // Seeding just before entering the arena fixes the random draws from this point on, which
        // the wave contents named above depend on.
        Random.InitState(seed);
        game.Do("click MapArena");
        player = game.Find<Player>("Player");
        return game.Find<ArenaManager>("ArenaManager");
    }

    private GameObject[] Enemies()
    {
        // Only instantiated objects carry the (Clone) suffix, and requiring a
        // CharacterController2D narrows them to those that move as characters.
        return Engine.SceneObjects().Where(g => g.name.EndsWith("(Clone)") && g.GetComponent<CharacterController2D>() != null).ToArray();
    }

    private void Kill(GameObject enemy)
    {
        var hitbox = player.transform.FindChild("AttackCollider").gameObject;
        // Hits of 1 from the player's attack hitbox repeat until the enemy's collider is disabled,
        // which the loop takes as its death; the short wait then lets frames run after the last
        // hit.
        while (enemy.GetComponent<Collider2D>().enabled)
            enemy.GetComponent<ITakeDamage>().TakeDamage(1, hitbox);
        game.Do("wait 0.1");
    }

    [Fact]
    public void WavesCountTheKillsAndDeathEndsTheRunWithRewardsTotalsAndARecord()
    {
        var arena = Enter(2);
        Assert.Equal(new[] { "Bull(Clone)", "Frog(Clone)" }, Enemies().Select(e => e.name));
        Assert.True(game.Printed("[sound] AnnouncerWelcome"));
        // At x 20, while the wave is still alive, Hpack1 must stay inactive; after the kills it
        // must be active.
        player.transform.position = new Vector3(20, 1, 0);
        game.Do("wait 0.1");
        Assert.False(arena.Hpack1.gameObject.activeSelf);
        player.transform.position = new Vector3(30, 1, 0);

        foreach (var enemy in Enemies())
            Kill(enemy);
        Assert.True(game.Printed("[sound] AnnouncerPrepare"));
        Assert.True(arena.Hpack1.gameObject.activeSelf);
        Assert.Contains("text Kills: \"2\"", game.Screen());
        // The next wave shows within 6.4 s of the last kill.
        game.Do("wait 6.4");
        Assert.Contains("text Wave: \"2\"", game.Screen());
        Assert.True(game.Printed("[sound] AnnouncerFight"));
        Assert.DoesNotContain(Engine.SceneObjects(), g => g.name == "AnnouncerAudio" && g.GetComponent<AudioSource>().clip.name == "AnnouncerWelcome");

        // 1000 damage ends the run; the results screen then pauses the game with a time scale of
        // 0.
        player.TakeDamage(1000, null);
        game.Do("wait 0.1");
        Assert.Equal(0, Time.timeScale);
        var screen = game.Screen();
        foreach (var shown in new[] { "TotalKills: \"2\"", "WaveReached: \"2\"", "FrogKills: \"1\"", "BullKills: \"1\"", "InsectKills: \"0\"", "RewardWood: \"20\"", "text NewRecord", "button Continue \"Continue\"\n" })
            Assert.Contains(shown, screen);
        Assert.True(game.Printed("[sound] AnnouncerDead"));
        // Slot 1's resources read 120 each, RECORD1 is the wave reached (2), and each kind of
        // enemy killed has its own per-slot count.
        Assert.Equal(new[] { 120, 120, 120, 2, 1, 1 }, new[] { "1WOOD", "1STONE", "1FOOD", "RECORD1", "FrogKills1", "BullKills1" }.Select(key => PlayerPrefs.GetInt(key)));
        game.Do("wait 3");
        Assert.True(player.IsDead);
        game.Do("click Continue");
        // Continue must restore the time scale to 1 as well as load the home scene.
        Assert.Equal(("HomeInstance", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }

    [Fact]
    public void AWaveEndsOnlyWhenAllItsKillsAreCountedAndTheAnnouncerNeedsArenaSound()
    {
        // The option is set before entering, and no line containing Announcer may be printed
        // during the whole run.
        game.Do("click Options", "set ArenaSound off", "click Back");
        Enter(8);
        var enemies = Enemies();
        Kill(enemies[0]);
        // Seven seconds, longer than the 6.4 s the first test needs, still leave wave 1 up while
        // one of its two enemies lives.
        game.Do("wait 7");
        Assert.Contains("text Wave: \"1\"", game.Screen());
        Kill(enemies[1]);
        game.Do("wait 6.5");
        Assert.Contains("text Wave: \"2\"", game.Screen());
        Assert.False(game.Printed("Announcer"));
    }

    [Fact]
    public void ARecordIsStoredOnlyWhenBeatenAndTheLoadedSlotsKillTotalsGrow()
    {
        Enter(8, slot: 2);
        Kill(Enemies()[0]);
        player.TakeDamage(1000, null);
        game.Do("wait 0.1", "click Continue", "click WorldMap");
        // Reseeding with 8 gives the second run the same first wave, so the same kind of enemy is
        // killed again.
        Random.InitState(8);
        game.Do("click MapArena");
        player = game.Find<Player>("Player");
        Kill(Enemies()[0]);
        player.TakeDamage(1000, null);
        game.Do("wait 0.1");

        Assert.DoesNotContain("NewRecord", game.Screen());
        // Both runs reach wave 1, so RECORD2 stays at 1 as it isn't beaten; FrogKills2 adds up to
        // 2 over the two runs, and slot 1's wood stays 0 because only slot 2 was played.
        Assert.Equal(new[] { 1, 2, 0, 120, 0 }, new[] { "RECORD2", "FrogKills2", "InsectKills2", "2WOOD", "1WOOD" }.Select(key => PlayerPrefs.GetInt(key)));
    }
}
