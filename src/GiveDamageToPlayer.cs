/*
 * Hurts a player who enters this trigger, then knocks them back. The knockback is based on the
 * player's velocity combined with this object's own velocity, which LateUpdate measures from its
 * position each frame.
 */
using UnityEngine;

public class GiveDamageToPlayer : MonoBehaviour
{
    private Vector2 _lastPosition;
    private Vector2 _velocity;
    public int DamageToGive = 10;

    public void LateUpdate()
    {//after all other modifications (movement, force):this allows for useage of velocity with rigidbodies minus the need for getting removal and calculation of custom knockback
        // Previous minus current position per second, so an object moving at +3 units per second
        // stores -3.
        _velocity = (_lastPosition - (Vector2)transform.position) / Time.deltaTime;
        _lastPosition = transform.position;
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        // ^ is the collider touching?
        // is the other collider on a player?
        var player = other.GetComponent<Player>();

        //if not, do nothing
        if (player == null)
            return;

        //if the collider belong to the player give damage
        player.TakeDamage(DamageToGive, gameObject);

        ///What about knockback?
        var CC = player.GetComponent<CharacterController2D>();
        // Adding the hazard's motion means a moving object changes the push compared with a still
        // one.
        var knockbackvelocity = CC.Velocity + _velocity;
        // Unity's Mathf.Sign returns 1 for 0, so a combined velocity of zero gives the minimum
        // push of (-10, -5).
        CC.SetForce(new Vector2(-1 * Mathf.Sign(knockbackvelocity.x) * Mathf.Clamp((Mathf.Abs(knockbackvelocity.x) * 6f), 10f, 40f), -1 * Mathf.Sign(knockbackvelocity.y) * Mathf.Clamp(Mathf.Abs(knockbackvelocity.y) * 2f, 5f, 30f)));
    }

    

}
