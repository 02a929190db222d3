/*
 * Pairs a texture with a tint color as one serializable field.
 */
using UnityEngine;
using System;

[System.Serializable]
public class OverlayType
{
	public Texture2D texture;
	public Color color;
}
