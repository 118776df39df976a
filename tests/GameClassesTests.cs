// The rules of the classes the first commit lacked, run in the level as the game runs them.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameClassesTests
{
    /// <summary>
    /// Returns the started level and its player so that each test can drive the game and inspect
    /// the player together.
    /// </summary>
    private static (GameRun game, Player player) Level(string difficulty = "Normal")
    {
        var game = new GameRun().NewGame(difficulty: difficulty);
        return (game, game.Find<Player>("Player"));
    }

    [Fact]
    public void TheControllerLandsOnTheGroundAndStopsAtAWall()
    {
        var (game, player) = Level();
        var controller = player.GetComponent<CharacterController2D>();
        // Dropped from y 6, the player is still in the air after 0.2 s and rests on the ground at
        // y 1 after a further second.
        player.transform.position = new Vector3(2, 6, 0);
        game.Do("wait 0.2");
        Assert.False(controller.State.IsGrounded);
        game.Do("wait 1");
        Assert.Equal(1, player.transform.position.y, 3);
        Assert.True(controller.State.IsGrounded);

        game.Do("press Left", "wait 1.5");
        // Walking left for 1.5 s ends against a wall at x -3, with the left collision flag set.
        Assert.Equal(-3, player.transform.position.x, 3);
        Assert.True(controller.State.IsCollidingLeft);
        // With collision handling off, the same push carries the player through the wall and below
        // y 0.
        controller.HandleCollisions = false;
        game.Do("wait 0.5");
        Assert.True(player.transform.position.x < -4 && player.transform.position.y < 0);
    }

    [Fact]
    public void AProjectileIgnoresItsOwnerAndSortsDamageableFromOtherTargets()
    {
        var (game, player) = Level();
        var insect = game.Find<InsectAI>("Insect");
        Projectile Fire(float x, float y, float direction)
        {
            // Each bolt is the insect's projectile prefab, owned by the insect and sent along the
            // given horizontal direction.
            var bolt = Object.Instantiate(insect.Projectile, new Vector3(x, y, 0), Quaternion.identity);
            bolt.Initialize(insect.gameObject, new Vector2(direction, 0), Vector2.right);
            return bolt;
        }

        // A bolt with no direction at (103, 0.8) must still exist after 0.3 s without any
        // exception, which the test takes as the owner being ignored.
        var onOwner = Fire(103, 0.8f, 0);
        var intoWall = Fire(45.5f, 1, 1);
        player.transform.position = new Vector3(24.3f, 1, 0);
        var intoPlayer = Fire(22.5f, 1, 1);
        game.Do("wait 0.3");

        Assert.NotNull(onOwner);
        Assert.False(game.Printed("[exception]"));
        Assert.True(intoWall == null && intoPlayer == null);
        Assert.Equal(145, player.Health);
        Assert.True(player.GetComponent<PoisonDamage>().PoisonActive);
    }

    [Fact]
    public void AFloatingTextGoesAwayWhenItsTimeRunsOut()
    {
        var (game, player) = Level();
        game.Do("wait 1.5");
        // The "-10" text is still drawn 1.9 s after the hit and gone 0.2 s later, so its life ends
        // between 1.9 s and 2.1 s.
        player.TakeDamage(10, null);
        game.Do("wait 1.9");
        Assert.Contains("drawn: text \"-10\" (PlayerTakeDamageText)", game.Screen());
        game.Do("wait 0.2");
        Assert.DoesNotContain("\"-10\"", game.Screen());
        Assert.DoesNotContain(Engine.SceneObjects(), g => g.name == "Floating Text");
    }

    [Fact]
    public void TheControlsMoveAndStopThePlayer()
    {
        var (game, player) = Level();
        game.Do("press Right", "wait 0.5");
        float moved = player.transform.position.x;
        Assert.True(moved > 4);
        game.Do("release Right", "wait 1");
        float stopped = player.transform.position.x;
        game.Do("wait 0.5");
        // Once released, the player must hold the same x, to two places, over a further half
        // second.
        Assert.Equal(stopped, player.transform.position.x, 2);
        game.Do("press Left", "wait 0.3");
        // A negative x scale is taken as the player facing left.
        Assert.True(player.transform.position.x < stopped && player.transform.localScale.x < 0);
        game.Do("release Left", "press Jump", "wait 0.2");
        Assert.True(player.transform.position.y > 2);
        Assert.Equal(0.67f, game.Find<UnityEngine.UI.Image>("Left").color.a, 2);
    }
}
