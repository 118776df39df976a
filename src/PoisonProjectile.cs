/*
 * Poison bolt fired by the insect. It travels straight until its lifetime runs out, and is
 * destroyed by anything it hits or by being damaged. On a damageable target it deals direct damage
 * and starts poison through that target's PoisonDamage component.
 */
using UnityEngine;

public class PoisonProjectile : Projectile, ITakeDamage
{
    public int Damage;
    public int PDamage;
    public float PInterval;
    public int PTickAmount;
    public GameObject DestroyedEffect;
    private PoisonDamage poison;
    public int PointsToGiveToPlayer;
    public float TimeToLive;
    public AudioClip DestroySound;

    public void Update()
    {
        // TimeToLive is decremented in place, so the remaining lifetime is kept on the field
        // itself.
        if ((TimeToLive -= Time.deltaTime) <= 0)
        {
            DestroyProjectile();
            return;
        }

        // Speed adds the shooter's horizontal speed regardless of sign, so a moving shooter fires
        // faster bolts in either direction.
        transform.Translate(Direction * ((Mathf.Abs(InitialVelocity.x) + Speed) * Time.deltaTime), Space.World);
    }

    /// <summary>
    /// Any damage destroys the bolt, so the player can swat it away.
    /// </summary>
    public void TakeDamage(int damage, GameObject instigator)
    {
        DestroyProjectile();
    }

    protected override void OnCollideOther(Collider2D other)
    {
        DestroyProjectile();
    }

    protected override void OnCollideTakeDamage(Collider2D other, ITakeDamage takeDamage)
    {
        takeDamage.TakeDamage(Damage, gameObject);
        // Requires the target to carry a PoisonDamage component; its run restarts with this bolt's
        // damage, interval and tick count.
        poison = other.GetComponent<PoisonDamage>();
        poison.ActivatePoisonDamage(PDamage, PInterval, PTickAmount);
        
        DestroyProjectile();
    }


    void DestroyProjectile()
    {
        if (DestroyedEffect != null)
        {
            Instantiate(DestroyedEffect, transform.position, transform.rotation);
        }

        if (DestroySound != null)
        {
            AudioSource.PlayClipAtPoint(DestroySound, transform.position);
        }
        Destroy(gameObject);
    }
}
