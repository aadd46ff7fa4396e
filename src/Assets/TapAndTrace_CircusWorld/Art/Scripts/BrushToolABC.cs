using UnityEngine;

// The brush Tracing Uppercase paints the traced line with (as BrushTool).
public class BrushToolABC
{
	public float width = 15.0f;
	public float hardness = 100.0f;
}
