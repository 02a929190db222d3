/*
 * Reads the eSense values held by the DataController on the "ThinkGear" object, and lets the
 * WeaponController on the same object choose which one. Awake must run before either property is
 * used, since both rely on the references it fetches.
 */
using System;
using UnityEngine;

// The player's selected object and the eSense that its weapon runs on: meditation to levitate, else attention.
[Serializable]
public class Attributes : MonoBehaviour
{
    public enum ESenseTypes { ATTENTION, MEDITATION }

    public GameObject selectedObject;

    private WeaponController weaponController;

    private DataController thinkGear;

    public virtual void Awake()
    {
        this.weaponController = (WeaponController)this.GetComponent(typeof(WeaponController));
        this.thinkGear = (DataController)GameObject.Find("ThinkGear").GetComponent(typeof(DataController));
    }

    public ESenseTypes eSenseType
    {
        get { return this.weaponController.activeWeapon == WeaponController.Weapons.Levitation ? ESenseTypes.MEDITATION : ESenseTypes.ATTENTION; }
    }

    public int eSenseValue
    {
        get {
            // Until the headset's eSense is ready the value is 0, whatever the weapon.
            if (!this.thinkGear.IsESenseReady) {
                return 0;
            }
            return this.eSenseType == ESenseTypes.MEDITATION ? this.thinkGear.headsetData.meditation : this.thinkGear.headsetData.attention;
        }
    }
}
