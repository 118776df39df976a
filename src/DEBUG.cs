/*
 * On Awake, forces the active weapon to the inspector value, sets the CAMERAMODE preference to 1,
 * shows a UI object and logs an error.
 */
using UnityEngine;

public class DEBUG : MonoBehaviour 
{
    public GameObject ActivateUI;
    public string Weapon;

    //DEBUG SCRIPT FOR OBTAINING SOMETHING EARLY

	void Awake () 
    {
        GameInformation.ActiveWeapon = Weapon;
        PlayerPrefs.SetInt("CAMERAMODE", 1);

        ActivateUI.gameObject.SetActive(true);

        Debug.LogError("DEBUG SCRIPT ACTIVE!");
	}
}
