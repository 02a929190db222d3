/*
 * Only holds the active weapon; Attributes reads meditation for Levitation, attention otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponController : MonoBehaviour
{
    public enum Weapons { Null, Push, Pull, Levitation, Unguided }

    public Weapons activeWeapon;
}
