/*
 * Shakes MainCamera by nudging its position randomly every 0.01 seconds until a delayed StopShake
 * cancels the repeating call and zeroes the camera's local position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public Camera MainCamera;
	private float ShakeAmount;

	public void Shake(float amt, float lenght)
	{
		ShakeAmount = amt;
		InvokeRepeating ("DoShake", 0, 0.01f);
		Invoke ("StopShake", lenght);	
	}

	void DoShake()
	{
		if (ShakeAmount > 0) 
		{
			Vector3 pos = MainCamera.transform.position;

			// The offset spans -amt to +amt; with amt 0.5, a Random.value of 0.2 gives -0.3.
			float offsetX = Random.value * ShakeAmount * 2 - ShakeAmount;
			float offsetY = Random.value * ShakeAmount * 2 - ShakeAmount;

			pos.x += offsetX;
			pos.y += offsetY;

			MainCamera.transform.position = pos;
		}
	}

	void StopShake()
	{
		CancelInvoke ("DoShake");
		MainCamera.transform.localPosition = Vector3.zero;
	}
}
