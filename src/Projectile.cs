/*
 * Base of what hurts on contact: the player's melee hitbox and the insect's poison bolt. The
 * shooter hands it its owner, direction and starting velocity through Initialize. Its trigger
 * contact ignores the owner, passes a damageable target (ITakeDamage) to OnCollideTakeDamage and
 * anything else to OnCollideOther.
 */
using UnityEngine;

public abstract class Projectile : MonoBehaviour
{
    public float Speed;

    public GameObject Owner { get; private set; }
    public Vector2 Direction { get; private set; }
    public Vector2 InitialVelocity { get; private set; }

    public void Initialize(GameObject owner, Vector2 direction, Vector2 initialVelocity)
    {
        Owner = owner;
        Direction = direction;
        InitialVelocity = initialVelocity;
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == Owner)
            return;

        var takeDamage = other.GetComponent<ITakeDamage>();
        if (takeDamage != null)
        {
            OnCollideTakeDamage(other, takeDamage);
            return;
        }

        OnCollideOther(other);
    }

    protected virtual void OnCollideOther(Collider2D other)
    {
    }

    protected virtual void OnCollideTakeDamage(Collider2D other, ITakeDamage takeDamage)
    {
    }
}
