/*
 * Holds stroke settings for touch tracing: width, hardness and spacing, with defaults.
 */
using UnityEngine;
public class Brush {
    public float width = 15f;
    public float hardness = 100f;
    public float spacing = 1f;
}
