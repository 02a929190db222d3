/*
 * On start, selects the Unguided weapon on the WeaponController attached to this same object.
 */
using System;
using UnityEngine;

[Serializable]
public class Startup : MonoBehaviour
{
    private WeaponController weaponController;

    public virtual void Start()
    {
        this.weaponController = (WeaponController)this.gameObject.GetComponent(typeof(WeaponController));
        this.weaponController.activeWeapon = WeaponController.Weapons.Unguided;
    }
}
