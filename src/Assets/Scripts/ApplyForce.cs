/*
 * Each physics step eases a local copy of the player's Attributes value toward its current
 * reading. It then acts on the player's selected object according to the WeaponController's active
 * weapon. Push and Pull apply a force along the line between this object and the target, and
 * Levitation applies an upward force that weakens with height. Unguided sends the eased value to
 * the target as a TriggerBurn message, and any other weapon leaves the force at zero. Awake must
 * run first to cache both components.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Attributes))]
[RequireComponent(typeof(WeaponController))]
[Serializable]
public class ApplyForce : MonoBehaviour
{
    public float pushPullCutoffDistance;

    public float thresholdReduction;

    public float exceedThresholdReduction;

    private Attributes playerAttributes;

    private WeaponController weaponController;

    private float eSenseVelocity;

    private float eSenseValue;

    /// <summary>
    /// Divisor of the levitation lift; every Levitation step recomputes it, so the constructor's 15
    /// is overwritten on the first such step.
    /// </summary>
    private float reductionFactor;

    public ApplyForce()
    {
        this.pushPullCutoffDistance = 60f;
        this.thresholdReduction = 15.5f;
        this.exceedThresholdReduction = 10.2f;
        this.reductionFactor = 15;
    }

    public virtual void Awake()
    {
        this.playerAttributes = (Attributes)this.GetComponent(typeof(Attributes));
        this.weaponController = (WeaponController)this.GetComponent(typeof(WeaponController));
    }

    public virtual void FixedUpdate()
    {
        // eSenseVelocity carries SmoothDamp's rate from one call to the next, so it must stay a
        // field; 1.1 is the rough time in seconds to catch up with the reading.
        this.eSenseValue = Mathf.SmoothDamp(this.eSenseValue, this.playerAttributes.eSenseValue, ref this.eSenseVelocity, 1.1f);
        GameObject selectedObject = this.playerAttributes.selectedObject;
        if (selectedObject && this.weaponController.activeWeapon != WeaponController.Weapons.Null) {
            Vector3 force = Vector3.zero;
            Vector3 offset = selectedObject.transform.position - this.transform.position;
            float mass = selectedObject.rigidbody.mass;
            WeaponController.Weapons activeWeapon = this.weaponController.activeWeapon;
            if(activeWeapon == WeaponController.Weapons.Push) {
                // Applies only within pushPullCutoffDistance; beyond it force stays zero and the
                // AddForce below has no effect. A value of 60 gives a force of 4 along the unit
                // direction.
                if (offset.magnitude < this.pushPullCutoffDistance) {
                    force = Vector3.Normalize(offset) * (this.eSenseValue / 15f);
                }
            }
            else if(activeWeapon == WeaponController.Weapons.Pull) {
                if (offset.magnitude < this.pushPullCutoffDistance) {
                    force = Vector3.Normalize(-offset) * (this.eSenseValue / 15f);
                }
            }
            else if(activeWeapon == WeaponController.Weapons.Levitation) {
                if (offset.y >= 1.5f) {
                    // Above 1.5 units the divisor grows with height. With mass 1 and value 50, a
                    // height of 1 uses 15.5 for a lift near 8.1, while a height of 3 uses 30.6 for
                    // about 4.1, before the sine term adds up to plus or minus 1.
                    this.reductionFactor = offset.y * this.exceedThresholdReduction;
                } else {
                    this.reductionFactor = this.thresholdReduction;
                }
                force = Vector3.up * (mass * 1.25f * (this.eSenseValue + 50f) / this.reductionFactor + Mathf.Sin(Time.time * 9f));
            }
            else if(activeWeapon == WeaponController.Weapons.Unguided) {
                // Force stays zero in this branch, so the target only takes damage through its
                // TriggerBurn receiver, if it has one.
                selectedObject.SendMessage("TriggerBurn", this.eSenseValue, SendMessageOptions.DontRequireReceiver);
            }
            selectedObject.rigidbody.AddForce(force);
        }
    }
}
