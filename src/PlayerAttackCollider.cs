/*
 * Player melee hitbox that deals the player's damage once per enable, shakes the camera and plays
 * one of two hit sounds.
 */
using UnityEngine;

// ^ inherit from Projectile
public class PlayerAttackCollider : Projectile
{
	public Player player;
    bool Active;

	void OnEnable()
	{
        // Re-enabling the hitbox for each swing re-arms it, so one swing damages at most one
        // target.
        Active = true;
	}

	protected override void OnCollideTakeDamage(Collider2D other, ITakeDamage takeDamage)
	{
        if (!Active)
            return;

		takeDamage.TakeDamage(player._Damage, gameObject);
		player.CamShake.Shake(0.09f, 0.1f);

        Active = false;

        // The range is 1 to 99, so Attack1 plays for 49 of 99 values.
        int rnd = Random.Range(1, 100);

        if (rnd < 50)
            AudioSource.PlayClipAtPoint(player.sfx.Attack1, transform.position);
        else
            AudioSource.PlayClipAtPoint(player.sfx.Attack2, transform.position);
	}
}
