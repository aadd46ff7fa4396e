using UnityEngine;
using System.Collections;

public class CW_SG_FlagAnimationScript : MonoBehaviour {
	int currentFrame = 0;
	ArrayList flagAnimFrames = new ArrayList();

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// The frame count ticks four times a second, and each tick advances the flag by one frame.
		int currFrame = (int)(Time.time*4);
		if(currFrame>currentFrame){
			currentFrame = currFrame;
			flagAnimation();
		}

		
	}
	
	void createAnimations(){
		flagAnimFrames = new ArrayList();
		flagAnimFrames.Add(0);
		flagAnimFrames.Add(1);
		flagAnimFrames.Add(2);
		flagAnimFrames.Add(3);
	}
	
	void flagAnimation(){
		if(flagAnimFrames==null || flagAnimFrames.Count ==0){
			createAnimations();
		}

		// Frames play in order 0, 1, 2, 3. The queue is refilled as soon as it empties, so the
		// cycle repeats.
		setCurrentFrame((int)flagAnimFrames[0], gameObject);
		flagAnimFrames.RemoveAt(0);

		if(flagAnimFrames.Count==0){
			createAnimations();
		}

			
	}

	void setCurrentFrame(int index, GameObject childObj){
		// The sheet is 4 columns by 1 row. Frame 2 gets scale (0.25, 1) and offset (0.5, 0).
		int xcount = 4;       //spritesheet with 4 columns horizontal 
		int ycount = 1;         //spritesheet with 1 row,vertical
        
		int xoffset = 0;
        int yoffset = 0;        //spritesheet with offset
        int frames = xcount * ycount;
        
		int speed = 30;  //animation speed
        bool playonce = false;  //Play animation once
		int playedonce = 0;     //played times
                
		//Tilling to percent (1.0/xcount) per grid
        if( playonce == true )
        {
			index %= frames;
		}
		else if(playonce == false )
		{
			// With playonce false, out-of-range indices are clamped to the last frame instead of
			// wrapping.
			if( index >= frames  )
			{
				index = frames - 1; 
			}
		}
        
		float x = 1.0f/(float)xcount;
		float y = 1.0f/(float)ycount;
	    
		Vector2 offset = new Vector2(x,y);
		
		//percent of one grid at width and height from right bottom
		int u = index % xcount;
		int v = index / xcount;
		float offsetx = (float)(u+xoffset)*offset.x;
		float offsety = 1.0f - offset.y - (float)(v+yoffset)*offset.y;
		
		Vector2 offset2 = new Vector2(offsetx,offsety);
		
		childObj.renderer.material.SetTextureOffset("_MainTex", offset2);
		childObj.renderer.material.SetTextureScale("_MainTex", offset);
	}
}
