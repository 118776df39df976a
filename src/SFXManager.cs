/*
 * Holds shared audio clips assigned in the inspector so that other scripts can play them through
 * one reference; Player uses PoisonSplat and PlayerDeath from it.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour
{
    public AudioClip Attack1;
    public AudioClip Attack2;
    public AudioClip PlayerDeath;
    public AudioClip PoisonSplat;

    public AudioClip BullGrowl1;
    public AudioClip BullGallop;
    public AudioClip BullImpact;
    public AudioClip BullBreath;
    public AudioClip BullGrowl2;

    public AudioClip FrogGrowl1;
    public AudioClip FrogGrowl2;
    public AudioClip FrogImpact;
    public AudioClip InsectBreath;
    public AudioClip InsectFly;
    public AudioClip InsectScreech;
    public AudioClip InsectFire;
}
