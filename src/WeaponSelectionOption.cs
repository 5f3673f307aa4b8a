/*
 * Weapon kinds, and the serializable pairing of each kind with the prefab that WeaponController
 * spawns.
 */
using UnityEngine;

public enum WeaponType
{
    Gladius,
    Club,
    Scythe
}

[System.Serializable]
public class WeaponSelectionOption
{
    public WeaponType Weapon;
    public GameObject Prefab;
}
