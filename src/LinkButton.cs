/*
 * Opens the configured Link with the platform's URL handler when GoToLink is called.
 */
using UnityEngine;

public class LinkButton : MonoBehaviour 
{
	public string Link;

	public void GoToLink()
	{
		Application.OpenURL(Link);
	}
}
