/*
 * Spinning spike hazard: at start it maps the chosen Rotation to an animator integer that selects
 * the spin. On contact it damages the player and knocks them back, using the same formula as
 * Spikes.
 */
using UnityEngine;

public class RotatingSpikes : MonoBehaviour
{
    public Rotation     selection;
    public Animator     animator;
    public int          trigger;
    public int          Damage;

    void Start ()
    {
         // The mapping does not follow enum order: RightAverage is 0 and RightSlow is 1. Start
         // overwrites any trigger value set in the inspector.
         if(selection == Rotation.LeftFast)
            trigger = 5;
        else if (selection == Rotation.LeftAverage)
            trigger = 4;
        else if (selection == Rotation.LeftSlow)
            trigger = 3;
        else if(selection == Rotation.RightFast)
            trigger = 2;
        else if (selection == Rotation.RightAverage)
            trigger = 0;
        else if (selection == Rotation.RightSlow)
            trigger = 1;

        // This integer alone tells the animator which spin to play; the hitbox follows that
        // animation.
        animator.SetInteger("RotationType", trigger);
    }

    public enum Rotation
    {
        LeftFast,
        LeftAverage,
        LeftSlow,
        RightFast,
        RightAverage,
        RightSlow
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        var player = other.GetComponent<Player>();

        if (player == null)
            return;

        player.TakeDamage(Damage, gameObject);
        var CC = player.GetComponent<CharacterController2D>();
        var knockbackvelocity = CC.Velocity;

        // Example: a player standing still (velocity 0) gets (-10, -5), because Mathf.Sign(0) is
        // 1.
        CC.SetForce(new Vector2(-1 * Mathf.Sign(knockbackvelocity.x) * Mathf.Clamp((Mathf.Abs(knockbackvelocity.x) * 6f), 10f, 40f), -1 * Mathf.Sign(knockbackvelocity.y) * Mathf.Clamp(Mathf.Abs(knockbackvelocity.y) * 2f, 5f, 30f)));
    }
}
