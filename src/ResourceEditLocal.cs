/*
 * A breakable object that only player attack hits can damage. Once broken, it adds its resource
 * amounts, and optionally a special item, to the level cache, shows floating text and disappears.
 */
using UnityEngine;

public class ResourceEditLocal : MonoBehaviour, ITakeDamage 
{
    public ResourceCacheAndOverlay Cache;

    public GameObject DestroyedEffect;
    public AudioClip DestroyedSound;

    public string DisplayedResource;
    /// <summary>
    /// Used only for the floating text; it is independent of AmtWood, AmtStone and AmtFood.
    /// </summary>
    public int DisplayedAmount;

    public int AmtWood;
    public int AmtStone;
    public int AmtFood;
    /// <summary>
    /// Guards Execute so the loot is added at most once.
    /// </summary>
    private bool Activated;

    public bool IncludeSpecial;
    public string SpecialName;
    public string DisplayName;
    public Sprite SpecialImg;
    
	/// <summary>
	/// Breaks only when Health drops below zero. Starting at 1, a hit of 1 leaves 0 and nothing
	/// happens; a second hit gives -1 and breaks it.
	/// </summary>
	private int Health = 1;

    private void Execute()
    {
        if (Activated == true)
        {
            return;
        }

        Cache.GatheredWood += AmtWood;
        Cache.GatheredStone += AmtStone;
        Cache.GatheredFood += AmtFood;

        FloatingText.Show("+" + DisplayedAmount.ToString() + " " + DisplayedResource + "!",
        "CheckpointText", new FromWorldPointTextPositioner(Camera.main, transform.position, 2f, 60f));

        if (IncludeSpecial == true)
        {
            Cache.SFound = true;
            Cache.SName = SpecialName;
            Cache.SImg = SpecialImg;
            Cache.SDisplay = DisplayName;
        }

        Cache.UpdateOverlay();

        AudioSource.PlayClipAtPoint(DestroyedSound, transform.position);

        Activated = true;

        gameObject.SetActive(false);
    }

	/// <summary>
	/// Damage counts only when the instigator has a Projectile that also carries a
	/// PlayerAttackCollider; all other damage is ignored.
	/// </summary>
	public void TakeDamage(int damage, GameObject instigator)
	{
        //Check to see if the damage is a projectile
        var projectile = instigator.GetComponent<Projectile>();
        if (projectile != null)
        {
            //Check to see if the projectile is the player attack collider
            var attackCollider = projectile.GetComponent<PlayerAttackCollider>();
            if (attackCollider != null)
            {
                Health -= damage;
            }
        }

		// Disabling the collider stops further hits before the loot is handed out.
		if (Health < 0)
		{
			Instantiate (DestroyedEffect, transform.position, transform.rotation);
			GetComponent<Collider2D>().enabled = false;

			Execute();
		}
	}
}
