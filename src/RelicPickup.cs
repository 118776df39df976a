/*
 * Records a special item in the level's resource cache when anything enters its trigger, refreshes
 * the overlay, plays collect feedback and disables itself so it fires once.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicPickup : MonoBehaviour
{
	public ResourceCacheAndOverlay Cache;
	public string SpecialName;
	public string DisplayName;
	public Sprite SpecialImg;
	public AudioClip CollectSound;
	public GameObject CollectEffect;
	
	public void OnTriggerEnter2D(Collider2D other)
	{
		Cache.SFound = true;
		Cache.SName = SpecialName;
		Cache.SImg = SpecialImg;
		Cache.SDisplay = DisplayName;

		Cache.UpdateOverlay();
		
		AudioSource.PlayClipAtPoint(CollectSound, transform.position);
		Instantiate(CollectEffect, transform.position, transform.rotation);
		
		GetComponent<Collider2D>().enabled = false;
		gameObject.SetActive(false);
	}
}
