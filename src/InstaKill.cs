/*
 * Kills a player the moment they enter this trigger, through the level manager.
 */
using UnityEngine;

public class InstaKill : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D other)
	{
        // is the collider touching?
        // is the other collider on a player?
        var player = other.GetComponent<Player>();

        //if not, do nothing
        if (player == null)
            return;
        // Other colliders are ignored, and no damage value is involved.
        LevelManager.Instance.KillPlayer();
    }
}
