using UnityEngine;

/// <summary>
/// Holds brush settings only; no drawing happens in this class.
/// </summary>
public class BrushToolTracingLowerCase
{

    // Variable declarations for Standard Calculations
    public float width = 15;
    // Pixel padding (radius of brush) - on iPad touch to draw
    public float hardness = 100;
    // how much opacity of color varies with distance from brush center (leniency for user)
    public float spacing = 1;
    // for performance savings, only check every so many pixels
}
