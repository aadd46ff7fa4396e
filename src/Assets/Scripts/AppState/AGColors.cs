// Colours the tracing games tint letter parts with: white for traced, grey for still to trace.
using UnityEngine;

public static class AGColors
{
	public static readonly Color WHITE_COLOR = new Color(1f, 1f, 1f, 1f);
	public static readonly Color GREY_COLOR = new Color(0.87f, 0.86f, 0.87f, 1f);
}
