using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HelpComponent
{
    public string key;

    public Rect bounds;

    public AudioClip audio;
}
