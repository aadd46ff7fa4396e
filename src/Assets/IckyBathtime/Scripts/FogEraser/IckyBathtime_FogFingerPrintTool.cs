/*
 * Brush settings for painting finger marks onto the fog texture.
 */
using UnityEngine;

public class IckyBathtime_FogFingerPrintTool
{
	public float width = 12.0f;
	public float hardness = 100.0f;
	public float spacing = 1.0f;
}
