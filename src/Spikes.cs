/*
 * Damages a player entering the trigger and throws them opposite to their own velocity.
 */
using UnityEngine;

public class Spikes : MonoBehaviour
{
    public int Damage;

    public void OnTriggerEnter2D(Collider2D other)
    {
        var player = other.GetComponent<Player>();

        if (player == null)
            return;

        player.TakeDamage(Damage, gameObject);
        var CC = player.GetComponent<CharacterController2D>();
        var knockbackvelocity = CC.Velocity;

        // Example: falling at (2, -10) gives (-12, +20): twice 10 is 20, which is within the 5 to
        // 30 range.
        CC.SetForce(new Vector2(-1 * Mathf.Sign(knockbackvelocity.x) * Mathf.Clamp((Mathf.Abs(knockbackvelocity.x) * 6f), 10f, 40f), -1 * Mathf.Sign(knockbackvelocity.y) * Mathf.Clamp(Mathf.Abs(knockbackvelocity.y) * 2f, 5f, 30f)));
    }
}
