/*
 * Keeps this object alive across scene loads, set in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class PreserveOnReload : MonoBehaviour
{
    public virtual void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
