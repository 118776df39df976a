/*
 * Holds inspector-set stats for one weapon type.
 */
using UnityEngine;

public class WeaponCache : MonoBehaviour
{
    public string WeaponType;
    public int Damage;
    public float Speed;
    public float AnimationMultiplier;
}
