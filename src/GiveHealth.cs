/*
 * Heals the player who touches it by half their maximum health, spawns an effect and hides itself;
 * respawning at this checkpoint shows it again.
 */
using UnityEngine;

public class GiveHealth : MonoBehaviour, IPlayerRespawnListener
{
    public GameObject Effect;
    public int HealthToGive;

    public void OnTriggerEnter2D(Collider2D other)
    {
        var player = other.GetComponent<Player>();
        if (player == null)
            return;

        // The inspector value is overwritten on every pickup: a MaxHealth of 150 gives
        // RoundToInt(75) = 75.
        HealthToGive = Mathf.RoundToInt(0.5f * player.MaxHealth);

        player.GiveHealth(HealthToGive, gameObject);
        Instantiate(Effect, transform.position, transform.rotation);
        gameObject.SetActive(false);
    }

    public void OnPlayerRespawnInThisCheckpoint(Checkpoint checkpoint, Player player)
    {
        gameObject.SetActive(true);
    }
}
