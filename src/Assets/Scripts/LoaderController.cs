using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LoaderController : MonoBehaviour
{
    public virtual void Start()
    {
        this.Invoke("LoadDisplayMode", 2);
    }

    public virtual void LoadDisplayMode()
    {
        Application.LoadLevel("Menu");
    }
}
