/*
 * Plays footstep sounds and spawns a footstep effect, with Update playing a step on landing.
 * Update sets StepAfterJump while the CharacterController2D is airborne; on the first grounded
 * frame it plays both footsteps, and each one clears the flag, so one landing yields one pair.
 */
using UnityEngine;

public class PlayerFootstepSpawner : MonoBehaviour
{

	public AudioClip Footstep1;
	public AudioClip Footstep2;

	public Transform Location1;
	public Transform Location2;	

	public GameObject FootstepEffect;
	public float yOffset;
	private Vector3 OffsetLocation;

	private CharacterController2D playercontroller;
	private bool StepAfterJump;

	private float timer1;
	private float timer2;

	void Start () 
	{
		playercontroller = GetComponentInParent<CharacterController2D> ();
		// Computed once, so changing yOffset after Start doesn't move the effects.
		OffsetLocation = new Vector3 (0, yOffset, 0);
	}

	void Update () 
	{
		timer1 -= Time.deltaTime;
		timer2 -= Time.deltaTime;

		//checks
		if (playercontroller.State.IsGrounded == true)
		{
			//step when landing from jump
			if (StepAfterJump == true)
			{
				PlayFootstep1 ();
				PlayFootstep2 ();
			} 
			else 
			{
				return;
			}
		} 
		else if (playercontroller.State.IsGrounded == false) 
		{
			StepAfterJump = true;
		}
	}

	public void PlayFootstep1()
	{
		StepAfterJump = false;
		Vector3 SpawnLocation1 = Location1.position + OffsetLocation;

		if (playercontroller.State.IsGrounded == true)
		{
				// The sound plays at this object's position, while the effect spawns at Location1
				// raised by yOffset.
				AudioSource.PlayClipAtPoint (Footstep1, transform.position);
				Instantiate (FootstepEffect, SpawnLocation1, Quaternion.identity);
		}
	}

	public void PlayFootstep2()
	{
		StepAfterJump = false;
		Vector3 SpawnLocation2 = Location2.position + OffsetLocation;

		if (playercontroller.State.IsGrounded == true)
		{
				AudioSource.PlayClipAtPoint (Footstep2, transform.position);
				Instantiate (FootstepEffect, SpawnLocation2, Quaternion.identity);
		}

	}
}
