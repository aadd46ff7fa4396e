/*
 * Flood-fills a region of a Texture2D in place, using a queue-based scanline fill on the array
 * returned by GetPixels. FloodFillArea repaints the connected pixels that share the seed pixel's
 * colour. FloodFillBorder repaints everything it can reach from the seed until it hits pixels of a
 * given border colour. Both write the array back with SetPixels, so the caller still has to call
 * Apply for the change to show on the texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	
public static class TextureExtension
{
	/// <summary>
	/// Stores a queued pixel coordinate as two shorts.
	/// </summary>
	public struct Point
	{
		public short x;
		public short y;
		
		public Point(short aX, short aY)
		{
			x = aX;
			y = aY;
		}
		
		/// <summary>
		/// The casts to short wrap coordinates above 32767.
		/// </summary>
		public Point(int aX, int aY) : this((short)aX, (short)aY)
		{
		}
	}
	
	public static void FloodFillArea(this Texture2D aTex, int aX, int aY, Color aFillColor)
	{
		int w = aTex.width;
		int h = aTex.height;
		Color[] aPix = aTex.GetPixels();
		// Pixels are stored row by row, so (x, y) is at x + y × w; a 4 × 3 texture keeps (2, 1) at
		// index 6.
		Color aOldColor = aPix[aX + (aY * w)];
		
		Queue<Point> nodes = new Queue<Point>();
		nodes.Enqueue(new Point(aX, aY));
		
		while (nodes.Count > 0)
		{
			Point current = nodes.Dequeue();
			// Fills rightward from the seed column until a pixel no longer matches, queuing any
			// matching pixels directly above and below.
			for (int i = current.x;  i < w; i++)
			{
				Color C = aPix[i + (current.y * w)];
				// Stopping on the fill colour ends the loop even when the fill colour equals the
				// old colour; in that case nothing changes.
				if (C != aOldColor || C == aFillColor)
					break;
				aPix[i + (current.y * w)] = aFillColor;
				if (current.y + 1 < h)
				{
					C = aPix[i + (current.y * w) + w];
					if (C == aOldColor && C != aFillColor)
						nodes.Enqueue(new Point(i, current.y + 1));
				}
				if (current.y - 1 >= 0)
				{
					C = aPix[i + (current.y * w) - w];
					if (C == aOldColor && C != aFillColor)
						nodes.Enqueue(new Point(i, current.y - 1));
				}
			}
			// Fills leftward starting one column left of the seed, because the rightward pass
			// already filled the seed.
			for (int i = current.x - 1;  i >= 0; i--)
			{
				Color C = aPix[i + (current.y * w)];
				if (C != aOldColor || C == aFillColor)
					break;
				aPix[i + (current.y * w)] = aFillColor;
				if (current.y + 1 < h)
				{
					C = aPix[i + (current.y * w) + w];
					if (C == aOldColor && C != aFillColor)
						nodes.Enqueue(new Point(i, current.y + 1));
				}
				if (current.y - 1 >= 0)
				{
					C = aPix[i + (current.y * w) - w];
					if (C == aOldColor && C != aFillColor)
						nodes.Enqueue(new Point(i, current.y - 1));
				}
			}
		}
		aTex.SetPixels(aPix);
	}
	
	public static void FloodFillBorder(this Texture2D aTex, int aX, int aY, Color aFillColor, Color aBorderColor)
	{
		int w = aTex.width;
		int h = aTex.height;
		Color[] aPix = aTex.GetPixels();
		// One byte per pixel marks visited pixels, so the fill ends even when the fill colour
		// matches pixels already in the region.
		byte[] mask = new byte[aPix.Length];
		Color aOldColor = aBorderColor;
			
		Queue<Point> nodes = new Queue<Point>();
		nodes.Enqueue(new Point(aX, aY));
		
		while (nodes.Count > 0)
		{
			Point current = nodes.Dequeue();

			for (int i = current.x; i < w; i++)
			{
				// A pixel is skipped if it was already filled or has the border colour; with the
				// seed on a border pixel, nothing is filled.
				if (mask[i + (current.y * w)] > 0 || aPix[i + (current.y * w)] == aOldColor)
					break;
				aPix[i + (current.y * w)] = aFillColor;
				mask[i + (current.y * w)] = 1;
				if (current.y + 1 < h && mask[i + (current.y * w) + w] == 0 && aPix[i + (current.y * w) + w] != aOldColor)
					nodes.Enqueue(new Point(i, current.y + 1));
				if (current.y - 1 >= 0 && mask[i + (current.y * w) - w] == 0 && aPix[i + (current.y * w) - w] != aOldColor)
					nodes.Enqueue(new Point(i, current.y - 1));
			}
			// Same as the rightward pass, but moving left from the column next to the seed.
			for (int i = current.x - 1; i >= 0; i--)
			{
				if (mask[i + (current.y * w)] > 0 || aPix[i + (current.y * w)] == aOldColor)
					break;
				aPix[i + (current.y * w)] = aFillColor;
				mask[i + (current.y * w)] = 1;
				if (current.y + 1 < h && mask[i + (current.y * w) + w] == 0 && aPix[i + (current.y * w) + w] != aOldColor)
					nodes.Enqueue(new Point(i, current.y + 1));
				if (current.y - 1 >= 0 && mask[i + (current.y * w) - w] == 0 && aPix[i + (current.y * w) - w] != aOldColor)
					nodes.Enqueue(new Point(i, current.y - 1));
			}
		}
		// Only the in-memory pixels are replaced; Apply is still needed to upload them.
		aTex.SetPixels(aPix);
	}
}
