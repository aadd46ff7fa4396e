/*
 * Cycles the inspector-assigned textures on this renderer at 10 frames per second, wrapping to the
 * first after the last.
 */
using UnityEngine;

public class CWTLRing : MonoBehaviour
{
	// Assign a number of textures in the inspector. 
	public Texture2D[] textures;
	int currentFrame = 0;
	int counter = -1;
	int fps = 10;
	
	void Start()
	{
	
	}
	
	void Update()
	{
		int frame = (int)(Time.time * fps);
		if(frame > currentFrame)
		{
			currentFrame = frame ;
			counter++;
			if(counter >= textures.Length)
			{
				counter = 0;	
			}
			renderer.material.mainTexture = textures[counter];
		}
	}
}
