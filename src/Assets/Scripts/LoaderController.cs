/*
 * Two seconds after starting, loads the scene named Menu through a delayed Invoke of
 * LoadDisplayMode.
 */
using System;
using UnityEngine;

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
