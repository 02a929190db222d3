using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PreserveOnReload : MonoBehaviour
{
    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
    }
}
