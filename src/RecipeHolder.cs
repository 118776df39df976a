/*
 * One blacksmith recipe, on a child of WeaponRecipes named as the weapon's dropdown option: the
 * blacksmith level and wood, stone and food it costs, the weapon's strength and speed, the item it
 * requires, the weapon that must be crafted first, and the weapon's own save name (S1 to D3).
 */
using UnityEngine;

public class RecipeHolder : MonoBehaviour
{
    public int Blevel;
    public int Wcost;
    public int Scost;
    public int Fcost;
    public int Strenght;
    public float Speed;

    public bool ItemRequired;
    public string ItemName;
    public Sprite ItemImage;
    public string ItemDBName;

    public string DBNamePreviousWeapon;
    public string DBName;
}
