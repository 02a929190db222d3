/*
 * Gives an object a health pool that TriggerBurn messages drain. Each physics step FixedUpdate
 * plays a sparks sound for a second after a hit and lights a fire below fireThreshold, putting it
 * out again above it. Once health reaches zero the object explodes, hides every child renderer and
 * is destroyed after a delay. Otherwise health drains by itself at or below selfDestructThreshold
 * and recharges toward maxHealth above it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Burnable : MonoBehaviour
{
    public AudioClip sparksSound;

    public AudioClip fireSound;

    public AudioClip explosionSound;

    public float maxHealth;

    public float fireThreshold;

    public Transform fire;

    public Transform explosion;

    public Transform sparks;

    public float selfDestructThreshold;

    public float rechargeRate;

    public float selfDestructRate;

    public bool onFire;

    private bool isExploded;

    private float health;

    private Transform activeFire;

    private float lastBurn;

    public Burnable()
    {
        this.maxHealth = 100f;
        this.fireThreshold = 30f;
        this.selfDestructThreshold = 15;
        this.rechargeRate = 2f;
        this.selfDestructRate = 2f;
        // Starts well in the past so no sparks sound plays before the first hit.
        this.lastBurn = -10f;
    }

    public virtual void Awake()
    {
        this.onFire = false;
        // Replaces the prefab reference with a child instance whose emitter stays off, so
        // particles appear only through Emit in TriggerBurn.
        this.sparks = (Transform)Instantiate(this.sparks, this.transform.position, Quaternion.identity);
        this.sparks.transform.parent = this.transform;
        this.sparks.particleEmitter.emit = false;
        this.health = this.maxHealth;
        this.gameObject.AddComponent(typeof(AudioSource));
        this.audio.volume = 0.4f;
    }

    public virtual void FixedUpdate()
    {
        // A looping fire sound keeps isPlaying true, so sparks cannot interrupt it; the Stop below
        // only acts while the sparks clip is loaded.
        if(Time.time - this.lastBurn < 1f && !this.audio.isPlaying) {
            this.audio.clip = this.sparksSound;
            this.audio.Play();
        }
        else if (Time.time - this.lastBurn >= 1f && this.audio.clip == this.sparksSound) {
            this.audio.Stop();
        }
        // onFire makes each transition happen once; health exactly at fireThreshold keeps the
        // current state.
        if(this.health < this.fireThreshold && !this.onFire) {
            if (this.fire)
            {
                this.activeFire = (Transform)Instantiate(this.fire, this.transform.position, Quaternion.identity);
                this.activeFire.transform.parent = this.transform;
            }
            this.onFire = true;
            this.audio.clip = this.fireSound;
            this.audio.loop = true;
            this.audio.Play();
        }
        else if (this.health > this.fireThreshold && this.onFire) {
            if (this.activeFire)
                Destroy(this.activeFire.gameObject);
            this.onFire = false;
            this.audio.Stop();
        }
        if (this.health <= 0) {
            // FixedUpdate keeps running during the destroy delay, so isExploded limits the
            // explosion and the coroutine to a single start.
            if (!this.isExploded) {
                if (this.explosion) {
                    Instantiate(this.explosion, this.transform.position, Quaternion.identity);
                    this.audio.Stop();
                    this.audio.volume = 1.5f;
                    this.audio.loop = false;
                    this.audio.PlayOneShot(this.explosionSound);
                }
                this.isExploded = true;
                foreach (Renderer childRenderer in this.GetComponentsInChildren(typeof(Renderer)))
                {
                    childRenderer.enabled = false;
                }
                this.StartCoroutine(this.DelayedDestroy(0.9f));
            }
        }
        else if (this.health <= this.selfDestructThreshold) {
            // There is no recovery in this range: starting from 15 health with no hits, health
            // reaches zero after 7.5 seconds at the default rate.
            this.health = this.health - this.selfDestructRate * Time.deltaTime;
        }
        else if (this.health < this.maxHealth)
        {
            // A single step can push health slightly past maxHealth.
            this.health += this.rechargeRate * Time.deltaTime;
        }
    }

    public virtual void TriggerBurn(float forceMagnitude)
    {
        // Damage is per second, scaled by the step time: a force of 60 with a 0.02 step removes
        // 0.12. For particles, 60 gives 3 after truncation, and anything from 0 to under 25 gives
        // none.
        this.health = this.health - forceMagnitude / 10f * Time.deltaTime;
        this.sparks.particleEmitter.Emit((int)((forceMagnitude - 10f) / 15f));
        this.lastBurn = Time.time;
    }

    public virtual IEnumerator DelayedDestroy(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The broadcast lets GameController record the burn time before this object disappears.
        GameHelper.SendMessageToAll("OnObjectExploded", null, SendMessageOptions.DontRequireReceiver);
        if (this.activeFire)
            Destroy(this.activeFire.gameObject);
        Destroy(this.gameObject);
    }
}
