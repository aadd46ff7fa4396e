// Stand-in for the "Drawing" texture painter (Aron Granberg's Unity Paint script, in the project-modified copies Drawing and
// DrawingLowerCase; not shipped here): Paint and PaintLine paint a round brush into a Texture2D in its pixel coordinates and return it;
// the caller Apply()s it. Coverage falls off from the brush centre by hardness (hardness 100 writes the colour exactly, so
// painting Color.clear erases to (0,0,0,0)); NumSamples chooses the sub-pixel samples that anti-alias the edge.
// isOffsetInMiddleLine and the extra texture of PaintLine's 7-argument form are the project's own modifications, whose
// effect the callers do not show; they are kept and do not change the painting.
using UnityEngine;

public class Drawing
{
	public static Samples NumSamples = Samples.Samples4;
	public static bool isOffsetInMiddleLine = false;

	public static Texture2D Paint (Vector2 pos, float rad, Color col, float hardness, Texture2D tex)
	{
		return DrawingPainter.PaintLine (pos, pos, rad, col, hardness, tex, SampleCount ((int)NumSamples));
	}

	public static Texture2D PaintLine (Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex)
	{
		return DrawingPainter.PaintLine (from, to, rad, col, hardness, tex, SampleCount ((int)NumSamples));
	}

	public static Texture2D PaintLine (Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex, Texture2D mask)
	{
		return DrawingPainter.PaintLine (from, to, rad, col, hardness, tex, SampleCount ((int)NumSamples));
	}

	// None, Samples2, Samples4, Samples8, Samples16, Samples32, RotatedDisc
	internal static int SampleCount (int samples)
	{
		switch (samples) {
		case 0:
			return 1;
		case 1:
			return 2;
		case 2:
			return 4;
		case 3:
			return 8;
		case 4:
			return 16;
		case 5:
			return 32;
		default:
			return 4;
		}
	}
}

// The same painter, with its own sample setting (the lower-case tracing game's copy).
public class DrawingLowerCase
{
	public static SamplesTracingLowerCase NumSamples = SamplesTracingLowerCase.Samples4;

	public static Texture2D Paint (Vector2 pos, float rad, Color col, float hardness, Texture2D tex)
	{
		return DrawingPainter.PaintLine (pos, pos, rad, col, hardness, tex, Drawing.SampleCount ((int)NumSamples));
	}

	public static Texture2D PaintLine (Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex)
	{
		return DrawingPainter.PaintLine (from, to, rad, col, hardness, tex, Drawing.SampleCount ((int)NumSamples));
	}
}

static class DrawingPainter
{
	public static Texture2D PaintLine (Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex, int samples)
	{
		if (tex == null || rad <= 0f)
			return tex;
		int width = tex.width;
		int height = tex.height;
		int minX = Mathf.Max (0, Mathf.FloorToInt (Mathf.Min (from.x, to.x) - rad));
		int maxX = Mathf.Min (width - 1, Mathf.CeilToInt (Mathf.Max (from.x, to.x) + rad));
		int minY = Mathf.Max (0, Mathf.FloorToInt (Mathf.Min (from.y, to.y) - rad));
		int maxY = Mathf.Min (height - 1, Mathf.CeilToInt (Mathf.Max (from.y, to.y) + rad));
		if (minX > maxX || minY > maxY)
			return tex;

		Vector2[] offsets = SampleOffsets (samples);
		Color[] pixels = tex.GetPixels ();
		for (int y = minY; y <= maxY; y++) {
			for (int x = minX; x <= maxX; x++) {
				float coverage = 0f;
				for (int s = 0; s < offsets.Length; s++) {
					Vector2 p = new Vector2 (x + offsets [s].x, y + offsets [s].y);
					float dist = DistanceToSegment (p, from, to);
					if (dist < rad)
						coverage += Mathf.Clamp01 ((1f - dist / rad) * hardness);
				}
				coverage /= offsets.Length;
				if (coverage <= 0f)
					continue;
				int index = y * width + x;
				if (coverage >= 1f) {
					pixels [index] = col;
				} else {
					Color old = pixels [index];
					pixels [index] = new Color (old.r + (col.r - old.r) * coverage,
					                            old.g + (col.g - old.g) * coverage,
					                            old.b + (col.b - old.b) * coverage,
					                            old.a + (col.a - old.a) * coverage);
				}
			}
		}
		tex.SetPixels (pixels);
		return tex;
	}

	static float DistanceToSegment (Vector2 p, Vector2 a, Vector2 b)
	{
		Vector2 ab = b - a;
		float lengthSquared = ab.x * ab.x + ab.y * ab.y;
		if (lengthSquared <= 0f)
			return (p - a).magnitude;
		float t = Mathf.Clamp01 (((p.x - a.x) * ab.x + (p.y - a.y) * ab.y) / lengthSquared);
		Vector2 closest = new Vector2 (a.x + ab.x * t, a.y + ab.y * t);
		return (p - closest).magnitude;
	}

	// sub-pixel sample points inside the pixel (0..1), one at the centre when there is a single sample
	static Vector2[] SampleOffsets (int count)
	{
		Vector2[] offsets = new Vector2[count];
		if (count == 1) {
			offsets [0] = new Vector2 (0.5f, 0.5f);
			return offsets;
		}
		int columns = Mathf.CeilToInt (Mathf.Sqrt (count));
		int rows = Mathf.CeilToInt (count / (float)columns);
		for (int i = 0; i < count; i++) {
			int cx = i % columns;
			int cy = i / columns;
			offsets [i] = new Vector2 ((cx + 0.5f) / columns, (cy + 0.5f) / rows);
		}
		return offsets;
	}
}
