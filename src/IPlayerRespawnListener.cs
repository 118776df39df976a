/*
 * Declares a callback receiving the checkpoint and player on respawn.
 */
using UnityEngine;

public interface IPlayerRespawnListener
{
    void OnPlayerRespawnInThisCheckpoint(Checkpoint checkpoint, Player player);
}
