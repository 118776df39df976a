/*
 * A place the player comes back to after dying. The player entering its trigger makes it the
 * level's current checkpoint. SpawnPlayer puts the player here with full health and tells the
 * respawn listeners that LevelManager gave it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    private List<IPlayerRespawnListener> _listeners = new List<IPlayerRespawnListener>();

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Player>() == null)
            return;

        LevelManager.Instance.CurrentCheckpoint = this;
    }

    public void SpawnPlayer(Player player)
    {
        player.RespawnAt(transform);

        foreach (var listener in _listeners)
            listener.OnPlayerRespawnInThisCheckpoint(this, player);
    }

    public void AssignObjectToCheckpoint(IPlayerRespawnListener listener)
    {
        _listeners.Add(listener);
    }
}
