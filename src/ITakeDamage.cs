/*
 * Declares a damage callback taking an amount and its instigating GameObject.
 */
using UnityEngine;

public interface ITakeDamage
{
    void TakeDamage(int damage, GameObject instigator);
}
