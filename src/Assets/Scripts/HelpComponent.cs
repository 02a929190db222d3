/*
 * Serializable record pairing a key with a screen rectangle and audio clip.
 */
using System;
using UnityEngine;

[Serializable]
public class HelpComponent
{
    public string key;

    public Rect bounds;

    public AudioClip audio;
}
