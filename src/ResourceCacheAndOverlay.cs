/*
 * Holds the resources and special item gathered in the current level, kept apart from the stored
 * totals in GameInformation, and shows stored plus gathered amounts on the overlay. Pickups and
 * breakables add to it and then call UpdateOverlay; LevelCompleted reads it to commit the totals.
 */
using UnityEngine;
using UnityEngine.UI; 

public class ResourceCacheAndOverlay : MonoBehaviour
{
	public GameObject Activator;
	
	public Text OverlayWood;
	public Text OverlayStone;
	public Text OverlayFood;
	public Image OverlayItem;

    //These are never added to own file, they are used by the Level Completed script and No Menu Scripts
    public int GatheredWood;
    public int GatheredStone;
    public int GatheredFood;

	public bool SFound;
	public string SName;
	public string SDisplay;
	public Sprite SImg;
	
	private void Start()
	{
		Activator.SetActive(true);
		
		OverlayWood.text = GameInformation.Wood.ToString();
		OverlayStone.text = GameInformation.Stone.ToString();
		OverlayFood.text = GameInformation.Food.ToString();
	}
	
	public void UpdateOverlay()
	{
		OverlayWood.text = (GameInformation.Wood + GatheredWood).ToString();
		OverlayStone.text = (GameInformation.Stone + GatheredStone).ToString();
		OverlayFood.text = (GameInformation.Food + GatheredFood).ToString();
		
		// The item icon is only ever turned on here, never hidden again.
		if (SFound == true)
		{
			OverlayItem.sprite = SImg;
			OverlayItem.enabled = true;
		}
	}
}
