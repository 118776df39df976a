/*
 * Tints a UI Image for status effects: a steady poison tint while poisoned, and a damage flash
 * that Update ends after 0.1 seconds. The Poison flag lets the end of a flash restore the poison
 * tint instead of clearing to transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorFlasher : MonoBehaviour 
{
	private Image img;
	private float timer;

	private bool Poison;
	private bool Damage;

	private Color red;
	private Color green;
	private Color none;

	void Start () 
	{
		img = GetComponent<Image> ();

		red = new Color (0.69777775f, 0.13777778f, 0f, 0.52f);
		green = new Color (0.022222223f, 0.27555555f, 0f, 0.28f);
		none = new Color (0f, 0f, 0f, 0f);
		Reset ();
	}

	void Update()
	{
		if (Damage) 
		{
			timer += Time.deltaTime;
			if (timer >= 0.1f) 
			{
				StopTakeDamageEffect ();
			}
		}
	}

	public void Reset()
	{
		timer = 0f;
		Poison = false;
		Damage = false;
		img.color = none;
	}

	public void StartPoisonEffect()
	{
		img.color = green;
		Poison = true;
	}

	public void StopPoisonEffect()
	{
		img.color = none;
		Poison = false;
		// Ending poison always shows one damage flash.
		StartTakeDamageEffect ();
	}

	public void StartTakeDamageEffect()
	{
		img.color = red;
		timer = 0;
		Damage = true;
	}

	public void StopTakeDamageEffect()
	{
		Damage = false;
		if (Poison) 
		{
			img.color = green;
		} 
		else 
		{
			img.color = none;
		}	
	}
}
