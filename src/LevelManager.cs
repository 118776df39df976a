/*
 * The scene's one level manager. At Start the leftmost checkpoint is the current one, and each
 * respawn listener (such as a health pack) is given to the last checkpoint before it along x.
 * KillPlayer kills the player and, RespawnDelay seconds of game time later, brings them back at
 * the current checkpoint, the one the player entered last. While time is stopped (the arena's end
 * screen) no respawn comes.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance { get; private set; }

    public Player Player;
    public float RespawnDelay = 1.5f;
    public Checkpoint CurrentCheckpoint;

    public void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        var checkpoints = FindObjectsOfType<Checkpoint>().OrderBy(c => c.transform.position.x).ToList();
        CurrentCheckpoint = checkpoints.First();

        foreach (var listener in FindObjectsOfType<MonoBehaviour>().OfType<IPlayerRespawnListener>())
        {
            float x = ((MonoBehaviour)listener).transform.position.x;
            var checkpoint = checkpoints.LastOrDefault(c => c.transform.position.x <= x) ?? CurrentCheckpoint;
            checkpoint.AssignObjectToCheckpoint(listener);
        }
    }

    public void KillPlayer()
    {
        StartCoroutine(KillPlayerCo());
    }

    private IEnumerator KillPlayerCo()
    {
        Player.Kill();
        yield return new WaitForSeconds(RespawnDelay);
        CurrentCheckpoint.SpawnPlayer(Player);
    }
}
