/*
 * Runs a round around one spawned target: mode picks either a meditation sphere with the
 * Levitation weapon or an exploding barrel with the Unguided weapon. ReloadObject polls every 0.2
 * seconds and spawns a new target through LoadActive whenever the player's selected object is
 * gone, handing it to the player and the camera orbit. Update times the round, and
 * OnObjectExploded, broadcast by Burnable, keeps the quickest burn.
 */
using System;
using UnityEngine;

[Serializable]
public class GameController : MonoBehaviour
{
    /// <summary>
    /// These are the mode values compared against mode; MEDITATION keeps the default 0.
    /// </summary>
    [NonSerialized]
    public static int ATTENTION = 1;

    [NonSerialized]
    public static int MEDITATION;

    public Transform meditationSphere;

    public Transform explodingBarrel;

    public Transform spawnPoint;

    public MouseOrbit mouseOrbit;

    public Attributes player;

    public float bestFloatTime;

    public float bestBurnTime;

    public float currentTime;

    public float bestFloatHeight;

    public float currentFloatHeight;

    private WeaponController weaponController;

    public int mode;

    private Transform selectedObject;

    public GameController()
    {
        // Lower is better, so any explosion under 100 seconds becomes the first best time.
        this.bestBurnTime = 100f;
        this.mode = GameController.ATTENTION;
    }

    public virtual void Start()
    {
        this.weaponController = (WeaponController)GameObject.Find("Player").GetComponent(typeof(WeaponController));
        this.weaponController.activeWeapon = WeaponController.Weapons.Unguided;
        this.InvokeRepeating("ReloadObject", 0, 0.2f);
        // Expects the player to have a selected object already when Start runs.
        this.selectedObject = this.player.selectedObject.transform;
    }

    public virtual void Update()
    {
        if(this.mode == GameController.MEDITATION) {
            // Unity's overloaded null check treats a destroyed target as null. Time counts only
            // while the target is above 0.05 and resets when it drops.
            if (this.selectedObject != null && this.selectedObject.position.y > 0.05f) {
                this.currentTime = this.currentTime + Time.deltaTime;
            }
            else {
                this.currentTime = 0;
            }
            if(this.selectedObject != null && this.currentTime > this.bestFloatTime) {
                this.bestFloatTime = this.currentTime;
            }
            if (this.selectedObject != null) {
                // The clamp keeps the height at zero or above, so a target below the floor records
                // zero, not a negative height.
                this.currentFloatHeight = Mathf.Clamp(this.selectedObject.transform.position.y, 0, float.PositiveInfinity);
            }
            if(this.currentFloatHeight > this.bestFloatHeight) {
                this.bestFloatHeight = this.currentFloatHeight;
            }
        }
        else if (this.mode == GameController.ATTENTION) {
            if (this.selectedObject != null) {
                // In attention mode, time runs from spawn until OnObjectExploded or the next
                // LoadActive resets it.
                this.currentTime = this.currentTime + Time.deltaTime;
            }
        }
    }

    public virtual void ReloadObject()
    {
        if (this.player.selectedObject == null) {
            this.LoadActive();
        }
    }

    public virtual void LoadActive()
    {
        if(this.mode == GameController.MEDITATION) {
            this.selectedObject = (Transform)Instantiate(this.meditationSphere, this.spawnPoint.position, Quaternion.identity);
            this.weaponController.activeWeapon = WeaponController.Weapons.Levitation;
        }
        else {
            this.weaponController.activeWeapon = WeaponController.Weapons.Unguided;
            this.selectedObject = (Transform)Instantiate(this.explodingBarrel, this.spawnPoint.position, Quaternion.identity);
        }
        // The player and the camera must both follow the new target, and the timer restarts for
        // the new round.
        this.player.selectedObject = this.selectedObject.gameObject;
        this.mouseOrbit.target = this.selectedObject;
        this.currentTime = 0;
    }

    public virtual void OnObjectExploded()
    {
        if(this.currentTime < this.bestBurnTime) {
            this.bestBurnTime = this.currentTime;
        }
        this.currentTime = 0;
    }

    public virtual void DestroyActive()
    {
        // The next ReloadObject poll finds the object gone and spawns a replacement.
        Destroy(this.player.selectedObject);
    }
}
