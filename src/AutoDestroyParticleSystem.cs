/*
 * Draws the attached particle system above lower sorting orders (order 100) and destroys its
 * GameObject once the system's duration has elapsed.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class AutoDestroyParticleSystem : MonoBehaviour {
    private ParticleSystem _particleSystem;

    public void Start () 
	{
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 100;
        _particleSystem = GetComponent<ParticleSystem>();
        Destroy(gameObject, _particleSystem.duration);
	}

	public void Update () {

	}
}
