/*
 * Shows which items and weapons the player owns by reading GameInformation flags. Owned item
 * images and weapon buttons are tinted white, and owned weapon buttons become clickable. Updater
 * runs on Start and again each time the object is enabled, so reopening the panel reflects
 * anything crafted in between.
 */
using UnityEngine;
using UnityEngine.UI;

public class HIInventory : MonoBehaviour
{
    public Image Item1;
    public Image Item3;
    public Image Item4;

    public Button S1;
    public Button S2;
    public Button S3;

    public Button D1;
    public Button D2;
    public Button D3;

    public Button A1;
    public Button A2;
    public Button A3;

    void Start()
    {
        Updater();
    }

    /// <summary>
    /// Runs whenever this object is switched back on, so the panel picks up flags set while it was
    /// hidden.
    /// </summary>
    void OnEnable()
    {
        Updater();
    }

    /// <summary>
    /// Only applies the owned look. Nothing here reverts an image or button whose flag is false, so
    /// the unowned look must come from how those elements start out.
    /// </summary>
    public void Updater()
    {
        if (GameInformation.Item1 == true)
        {
            Item1.color = Color.white;
        }
        if (GameInformation.Item3 == true)
        {
            Item3.color = Color.white;
        }
        if (GameInformation.Item4 == true)
        {
            Item4.color = Color.white;
        }
        if (GameInformation.S1 == true)
        {
            S1.interactable = true;
            S1.GetComponent<Image>().color = Color.white;
        }
        if (GameInformation.S2 == true)
        {
            S2.interactable = true;
            S2.GetComponent<Image>().color = Color.white;
        }
        if (GameInformation.S3 == true)
        {
            S3.interactable = true;
            S3.GetComponent<Image>().color = Color.white;
        }
        if (GameInformation.A1 == true)
        {
            A1.interactable = true;
            A1.GetComponent<Image>().color = Color.white;
        }
        if (GameInformation.A2 == true)
        {
            A2.interactable = true;
            A2.GetComponent<Image>().color = Color.white;
        }
        if (GameInformation.A3 == true)
        {
            A3.interactable = true;
            A3.GetComponent<Image>().color = Color.white;
        }
        if (GameInformation.D1 == true)
        {
            D1.interactable = true;
            D1.GetComponent<Image>().color = Color.white;
        }
        if (GameInformation.D2 == true)
        {
            D2.interactable = true;
            D2.GetComponent<Image>().color = Color.white;
        }
        if (GameInformation.D3 == true)
        {
            D3.interactable = true;
            D3.GetComponent<Image>().color = Color.white;
        }
    }
}
