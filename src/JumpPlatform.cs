/*
 * Launches any controller that enters it upward with a fixed vertical force and plays a sound at
 * the platform.
 */
using UnityEngine;

public class JumpPlatform : MonoBehaviour
{
    public AudioClip SoundEffect;
    public float JumpMagnitude = 28;

    public void ControllerEnter2D(CharacterController2D controller)
    {
        controller.SetVerticalForce(JumpMagnitude);
        AudioSource.PlayClipAtPoint(SoundEffect, transform.position);
    }
}
