/*
 * Drives the player sprite's sheet animation and its curved jumps between positions. Update
 * advances a tick counter at fps and calls ollyAnimations, a state machine over ollyAnimState.
 * Each state picks a sprite sheet, shows one cell index per tick from a frame list built by
 * createAnimations, and switches state when that list runs out. passJumpPositionsToOlly hands in a
 * queue of landing points; jumpOlly pops one per hop and tweens the parent along a jumpPath curve,
 * and setJumpStatus calls jumpOlly again 0.1 s after each landing. When the queue is empty and the
 * controller reports a sorted state, jumpToPlatform hops to Right_Block, and its completion runs
 * switchToNextQuestion.
 */
using UnityEngine;
using System.Collections;
using System;


public class BELLERO_OllyAnimations : MonoBehaviour {
	public BELLERO_OllyStates ollyAnimState;
	public bool jumpState = false;
	
	private BELLERO_GameController gameCtrl;
	/// <summary>
	/// Frame lists hold sheet cell indices, which are consumed from the front one per animation
	/// tick; createAnimations rebuilds all of them.
	/// </summary>
	private ArrayList hitFrames;
	private ArrayList hitFrames2;
	private ArrayList jump_1Frames;
	private ArrayList jump_2Frames;
	private ArrayList celebFrames;
	private ArrayList stickFrames;
	private ArrayList rp_IdleFrames;
		
	/// <summary>
	/// Sheet layout used by setCurrentFrame: colCount and rowCount give the grid, colNumber and
	/// rowNumber shift the origin cell, and totalCells bounds the index.
	/// </summary>
	private int rowCount;
	private int colCount;
	private int rowNumber;
	private int colNumber;
	
	private int totalCells;
	private int fps;
	
	private bool bLoop;
	/// <summary>
	/// Last tick number handled by Update; it is reset to 0 whenever a sequence ends.
	/// </summary>
	private int currentFrame;
	private Vector2 offset;
	
	private GameObject ollyChild;
	private bool isSorted = false;
	private bool isAscendingOrder = false;
	/// <summary>
	/// Landing points for the remaining hops, taken from the front by jumpOlly.
	/// </summary>
	private ArrayList jumpPositionArray = new ArrayList();
	private Vector3 nextJumpPos = Vector3.zero;
	private bool isJumping = false;
	/// <summary>
	/// Written by the label trigger with the number of the pillar label Olly has just touched.
	/// </summary>
	public int currentPillarName = 0;
	
	void Start() 
	{
		ollyAnimState = BELLERO_OllyStates.idle;
		currentFrame = 0;
		fps = 30;
	}

	void Update()
	{
		// Ticks are whole multiples of 1/fps of game time, so at fps 30 and Time.time 2.05 the
		// index is 61. At most one tick runs per Update even if several have elapsed, and after
		// currentFrame is reset to 0 the next Update ticks at once.
		int index = (int)(Time.time * fps);
		if(index > currentFrame)
		{
			currentFrame = index;
			ollyAnimations();
		}
	}
	
	void setOllyPositon(float yOffset)
	{
	
	}
	
	public void ollyAnimations()
	{
		if(ollyAnimState == BELLERO_OllyStates.idle)
		{
			// Idle shows the whole texture as one cell, so setCurrentFrame(0) gives offset (0,0)
			// and scale (1,1).
			renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._ollyTexturesPath + "Olly_Idle") as Texture;
			colCount = 1;
			rowCount = 1;
			colNumber = 0;
			rowNumber = 0;
			totalCells = 1;
			fps = 30;
			setCurrentFrame(0);
		}
		
		else if (ollyAnimState == BELLERO_OllyStates.takeOutStick)
		{
			renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._ollyTexturesPath + "Olly_HitSheet") as Texture;
			colCount = 2;
			rowCount = 3;
			colNumber = 0;
			rowNumber = 0;
			totalCells = 6;
					
			fps = 30;
			
			// Each sequence state refills its list when it is empty, shows the head cell and
			// removes it. On the last cell it resets the tick counter and switches state;
			// takeOutStick moves on to rightPlatform_Idle.
			if(stickFrames == null || stickFrames.Count == 0)
			{
				createAnimations();	
			}
			setCurrentFrame((int)stickFrames[0]);
							
			stickFrames.RemoveAt(0);
			if(stickFrames.Count == 0)
			{
				currentFrame = 0;
				fps = 30;
				ollyAnimState = BELLERO_OllyStates.rightPlatform_Idle;
				createAnimations();
			}
		}
		
		else if(ollyAnimState == BELLERO_OllyStates.rightPlatform_Idle)
		{
			renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._ollyTexturesPath + "Olly_HitSheet") as Texture;
			colCount = 2;
			rowCount = 3;
			colNumber = 0;
			rowNumber = 0;
			totalCells = 6;
					
			fps = 30;
			
			// rightPlatform_Idle switches to itself, so its list refills and repeats until another
			// state is set from outside.
			if(rp_IdleFrames == null || rp_IdleFrames.Count == 0)
			{
				createAnimations();	
			}
			setCurrentFrame((int)rp_IdleFrames[0]);
							
			rp_IdleFrames.RemoveAt(0);
			if(rp_IdleFrames.Count == 0)
			{
				currentFrame = 0;
				fps = 30;
				ollyAnimState = BELLERO_OllyStates.rightPlatform_Idle;
				createAnimations();
			}
		}
		
		else if(ollyAnimState == BELLERO_OllyStates.hit)
		{
			renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._ollyTexturesPath + "Olly_HitSheet") as Texture;
			colCount = 2;
			rowCount = 3;
			colNumber = 0;
			rowNumber = 0;
			totalCells = 6;
					
			fps = 30;
			
			// hit chains into hit2, which returns to rightPlatform_Idle.
			if(hitFrames == null || hitFrames.Count == 0)
			{
				createAnimations();
			}
			setCurrentFrame((int)hitFrames[0]);
							
			hitFrames.RemoveAt(0);
			if(hitFrames.Count == 0)
			{
				currentFrame = 0;
				fps = 30;
				ollyAnimState = BELLERO_OllyStates.hit2;
				createAnimations();
			}
		}
		else if(ollyAnimState == BELLERO_OllyStates.hit2)
		{
			renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._ollyTexturesPath + "Olly_HitSheet") as Texture;
			colCount = 2;
			rowCount = 3;
			colNumber = 0;
			rowNumber = 0;
			totalCells = 6;
					
			fps = 30;
			
			if(hitFrames2 == null || hitFrames2.Count == 0)
			{
				createAnimations();	
			}
			setCurrentFrame((int)hitFrames2[0]);
							
			hitFrames2.RemoveAt(0);
			if(hitFrames2.Count == 0)
			{
				currentFrame = 0;
				fps = 30;
				ollyAnimState = BELLERO_OllyStates.rightPlatform_Idle;
				createAnimations();
			}
		}
		else if(ollyAnimState == BELLERO_OllyStates.jump_1)
		{
			// isJumping is true only while a jump sequence plays, and both jump sequences end in
			// idle.
			isJumping = true;
			renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._ollyTexturesPath + "Olly_Jump1Sheet") as Texture;
			colCount = 3;
			rowCount = 3;
			colNumber = 0;
			rowNumber = 0;
			totalCells = 9;
					
			// Jumps tick at 35 per second; fps goes back to 30 when the jump finishes.
			fps = 35;
			
			if(jump_1Frames == null || jump_1Frames.Count == 0)
			{
				createAnimations();	
			}
			setCurrentFrame((int)jump_1Frames[0]);
							
			jump_1Frames.RemoveAt(0);
			if(jump_1Frames.Count == 0)
			{
				currentFrame = 0;
				fps = 30;
				isJumping = false;
				ollyAnimState = BELLERO_OllyStates.idle;
				createAnimations();
			}
		}
		else if(ollyAnimState == BELLERO_OllyStates.jump_2)
		{
			isJumping = true;
			renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._ollyTexturesPath + "Olly_Jump2Sheet") as Texture;
			colCount = 2;
			rowCount = 3;
			colNumber = 0;
			rowNumber = 0;
			totalCells = 6;
					
			fps = 35;
			
			if(jump_2Frames == null || jump_2Frames.Count == 0)
			{
				createAnimations();	
			}
			setCurrentFrame((int)jump_2Frames[0]);
							
			jump_2Frames.RemoveAt(0);
			if(jump_2Frames.Count == 0)
			{
				currentFrame = 0;
				fps = 30;
				isJumping = false;
				ollyAnimState = BELLERO_OllyStates.idle;
				createAnimations();
			}
		}
	}
			
	void createAnimations()
	{
		// Each array lists the sheet cell shown on successive ticks, so a repeated index holds
		// that cell; for example, jump_1 holds cell 1 for seven ticks. Every call replaces every
		// list, so when one sequence ends, any partly used list of another state also starts over.
		int[] frames1 = {	0,1,1,1,1,1,1,1, //8
							2,2,2,2, 	     //4
							3,3,3, 	     //3
							4,4, 		 //2
							5,5, 	     //2
							6,6, 		 //2
							7,7,7,	     //3
							8,8,8,8,8,8,8,8, //8
							0
						};
		jump_1Frames = new ArrayList();
		for (int index = 0; index < frames1.Length; index++) {
			jump_1Frames.Add(frames1[index]);
		}
		
		
		int[] frames2 = {	0, 1,1,1,1,1,
							2,2,2,
							3,3,3,
							4,4,4,
							5,5,5, 0
						};
		jump_2Frames = new ArrayList();
		for (int index = 0; index < frames2.Length; index++) {
			jump_2Frames.Add(frames2[index]);
		}
		
		int[] frames3 = {
							0,1,1,1,1,1,1,1,1,1,
							2,2,2,3,3,3,
							2,2,2,3,3,3,
							2,2,2,4,4,4,4,
							0
						};
		
		celebFrames = new ArrayList(frames3.Length);
		for(int index = 0; index < frames3.Length; index++)
		{
			celebFrames.Add(frames3[index]);
		}
		
		//====================================
		int[] frames4 = {	
							4,4, //talawar 1
							4,4, //talawar 2
							4,4,
							5,5,
							5,5
						};
		hitFrames = new ArrayList();
		for(int index = 0; index < frames4.Length; index++)
		{
			hitFrames.Add(frames4[index]);
		}
				
		int[] frames5 = {	
							1,1,1,1,
							1,
							3,3,3
						};
		hitFrames2 = new ArrayList();
		for(int index = 0; index < frames5.Length; index++)
		{
			hitFrames2.Add(frames5[index]);
		}
		
		//======================
		
		int[] frames6 = {	
							2,2,2,2,
							2,2,2,2,
							3,3,3,3,
							3,3,3,3
						};
		rp_IdleFrames = new ArrayList();
		for(int index = 0; index < frames6.Length; index++)
		{
			rp_IdleFrames.Add(frames6[index]);
		}
		
		//======================
		int[] frames7 = {	
							0,
							1,1,1,1,1,1,1,1,1,1,
							2,2,2,2,2,2,2,2,2,2,2,2
						};
		stickFrames = new ArrayList();
		for(int index = 0; index < frames7.Length; index++)
		{
			stickFrames.Add(frames7[index]);
		}
	}
	
	void jumpToPlatform()
	{
		int minMaxheight = 0;
		int maxHeight = 0;
		int yOffset = 90;
		
		GameObject rightPlatform = GameObject.Find("Right_Block");
		nextJumpPos = new Vector3(rightPlatform.transform.position.x, rightPlatform.transform.position.y ,rightPlatform.transform.position.z);
		gameCtrl = Camera.main.camera.GetComponent<BELLERO_GameController>();
		// The landing x is pulled left of the block centre by 150 when a pinata shows and
		// maxPillarValue is 6 to 8, by 115 in other pinata rounds, and by 100 otherwise.
		if(gameCtrl.showPinata == true)
		{
			if(gameCtrl.maxPillarValue >= 6 && gameCtrl.maxPillarValue <= 8)
			{
				nextJumpPos.x -= 150f;
			}
			else
			{
				nextJumpPos.x -= 115f;
			}
		}
		else 
		{
			
			nextJumpPos.x -= 100f;
		}

		// Arc heights use the same 6-to-8 range, giving 75 and 100 there. jumpPath halves them to
		// 37.5 and 50 when the order is not ascending.
		if(gameCtrl.maxPillarValue >= 6 && gameCtrl.maxPillarValue <= 8)
		{
			minMaxheight = 75;
			maxHeight = 100;
		}
		else
		{
			minMaxheight = 150;
			maxHeight = 180;
		}
		// Lands on the block's top, half its y scale above its centre, plus a 90-unit offset.
		nextJumpPos.y += rightPlatform.transform.localScale.y/2 + yOffset;
		// When the move ends, iTween calls switchToNextQuestion on this object.
		jumpPath(nextJumpPos,minMaxheight,maxHeight,0.9142857f, "switchToNextQuestion", iTween.EaseType.easeInOutSine);
	}
	
	void setJumpStatus()
	{
		// iTween calls this at the end of each hop, so there is a 0.1 s pause before the next hop
		// starts.
		Invoke("jumpOlly", 0.1f);
	}
	public void setOllyStateToHit()
	{
		ollyAnimState = BELLERO_OllyStates.hit;
	}
	
	void switchToNextQuestion()
	{
		// Runs after the platform jump and lights the block. In pinata rounds it also awards a
		// star, clears the stone colliders, wobbles the pinata and starts the stick animation
		// before the next question loads.
		GameObject rightPlatform = GameObject.Find("Right_Block");
		rightPlatform.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._pillarPath + "Pillar-extendedGlow-hd") as Texture;
		
		gameCtrl = Camera.main.camera.GetComponent<BELLERO_GameController>();
		if(gameCtrl.showPinata == true)
		{
			AGGameState.AnimateStarFromPosition(new Vector3(transform.position.x + 50, transform.position.y, transform.position.z-10));
			gameCtrl.removeAllCollidersFromStone();
			gameCtrl.playPinataWobbleAnim();
			gameCtrl.playPinataTapSound();
			ollyAnimState = BELLERO_OllyStates.takeOutStick;
		}
		
		gameCtrl.loadNextQuestion();
	}
	void jumpPath( Vector3 destination, float jumpHeight, float jumpHeight_2, float time, string methodName, iTween.EaseType easeType)
	{
		// In rounds that are not ascending, both heights are halved, so 150 and 180 become 75 and
		// 90.
		if(!isAscendingOrder)
		{
			jumpHeight = jumpHeight/2;
			jumpHeight_2 = jumpHeight_2/2;
		}
		
		// Control points are the start, a point straight above the start by jumpHeight, a point
		// over the destination x at start height plus jumpHeight_2, and the landing point. The
		// start's z is kept at every point.
		var path = new System.Collections.Generic.List<Vector3>();
		path.Add(transform.parent.position);
		path.Add(new Vector3(transform.parent.position.x, transform.parent.position.y+jumpHeight, transform.parent.position.z));
		path.Add(new Vector3(destination.x, transform.parent.position.y+jumpHeight_2, transform.parent.position.z));
		
		path.Add(new Vector3(destination.x, destination.y, transform.parent.position.z));
		
		var bezier = new BezierPath();
		bezier.SetControlPoints(path);
		
		// The sampled curve points become an iTween path that moves the parent. When the move
		// ends, methodName is called on this object.
		var bezierPath = bezier.GetDrawingPoints0();
		var pathArray = new Vector3[bezierPath.Count];
		for(int i = 0; i < bezierPath.Count; i++)
		{
				pathArray[i] = bezierPath[i];
		}
		
		iTween.MoveTo(transform.parent.gameObject, iTween.Hash("path",pathArray,"time",time, "onComplete", methodName, "oncompletetarget", gameObject, "easetype", easeType ));
	
	}
	
	void jumpOlly()
	{
		gameCtrl = Camera.main.camera.GetComponent<BELLERO_GameController>();
		// The sorted state is read fresh before every hop.
		isSorted = gameCtrl.isSortedStatus();
		// With no hops left the run ends and idle sound starts. If the arrangement is sorted, the
		// idle sound is cancelled again and the platform jump begins.
		if(jumpPositionArray.Count == 0)
		{
			jumpState = false;
			gameCtrl.initializeIdleSound();
			if(isSorted)
			{
				ollyAnimState = BELLERO_OllyStates.jump_1;
				gameCtrl.cancelIdleSound();
				jumpToPlatform();
			}
			return;
		}
		
		int jumpHeight = 0;
		int jumpHeight_2 = 0;
		float jumpTime = 0f;
		int jumpType = 0;
		// Random.Range with int bounds excludes the maximum, so jumpType is 0 or 1 with equal
		// chance.
		jumpType = UnityEngine.Random.Range(0,2);
		if(jumpType == 0)
		{	//jump_1
			ollyAnimState = BELLERO_OllyStates.jump_1;
			jumpHeight = 150;
			jumpHeight_2 = 180;
			jumpTime = 0.9142857f;
		}
		else if(jumpType == 1)
		{
			ollyAnimState = BELLERO_OllyStates.jump_2;
			jumpHeight = 120;
			jumpHeight_2 = 120;
			// 0.54285717 s is 19/35, the length of the 19-entry jump_2 list at 35 ticks per
			// second.
			jumpTime = 0.54285717f;
		}		
		// The first queued position is taken and removed. Hop completion calls setJumpStatus,
		// which leads back here.
		nextJumpPos = (Vector3)jumpPositionArray[0];
		Debug.Log("NextJumpPos:" + nextJumpPos);
		jumpPositionArray.RemoveAt(0);
		jumpPath(nextJumpPos, jumpHeight, jumpHeight_2, jumpTime, "setJumpStatus", iTween.EaseType.linear);
	}
	
	public void passJumpPositionsToOlly(ArrayList jumpPositions, bool order)
	{
		// The passed list itself becomes the queue and is emptied as hops are made. The order flag
		// is stored for jumpPath's height rule before the first hop starts.
		jumpPositionArray = jumpPositions;
		isAscendingOrder = order;
		jumpOlly();
	}
	
	
	void setCurrentFrame(int index)
	{
		// While bLoop is false, an index past the last cell is clamped to totalCells - 1.
		if (bLoop)
		{
			index %= totalCells;
		}
		else
		{
			if (index >= totalCells)
				index = totalCells - 1;
		}
		
		float width = 1.0f / colCount;
       	float height = 1.0f / rowCount;
        Vector2 size = new Vector2(width, height);
        
        // Cells are read left to right and top to bottom. For example, with 2 columns, 3 rows and
        // index 3, the size is (0.5, 1/3), the column and row are both 1, and the offset is (0.5,
        // 1/3).
        int xIndex = index % colCount;
        int yIndex = index / colCount;
        float x = (xIndex + colNumber) * size.x;
        float y = 1.0f - size.y - (yIndex + rowNumber) * size.y;
      	Vector2 offset = new Vector2(x, y);

        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);	
	}

	void OnDisable()
	{
		// Disabling this component also deactivates its parent, the object the jumps move.
		transform.parent.gameObject.SetActive(false);
	}
}
