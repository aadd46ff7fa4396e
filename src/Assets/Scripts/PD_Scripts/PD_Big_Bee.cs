/*
 * Plays the large bee that carries a basket across the screen and drops pollen clumps on the way.
 * DropClumps records how many clumps to drop and the callback name, then starts the flap animation
 * and the slide-in tween. Update watches the bee's x position and asks parentLayer to drop the
 * next clump each time it passes the next evenly spaced threshold. When the slide-out tween ends,
 * FinalizeAnimation invokes the callback on the layer and destroys the bee, so each instance runs
 * one sequence.
 */
using UnityEngine;
using System;
using System.Collections;

public class PD_Big_Bee : RU_Sprite
{
	/// <summary>
	/// The values 1 and 2 become the number in the basket frame name, e.g. "pd_bee_basket_1.png".
	/// </summary>
	public enum PD_Basket_Type
	{

		PD_Basket_TypeA=1,
		PD_Basket_TypeB=2
	}

	private RU_AnimateableSprite sprite_bigBee;
	private RU_AnimateableSprite sprite_basket;

	private string animEndSelector;
	private int totalClumps;
	private int droppedClumps;
	/// <summary>
	/// World x from which drop thresholds are counted; it moves forward by one spacing per drop.
	/// </summary>
	private float xPosToDropClump=-640.0f;
	private ArrayList clumpInfoArray;

	//The PD_GameLayer which contains this object..
	public PD_GameLayer parentLayer;

	public PD_Big_Bee ()
	{
	}

	public PD_Big_Bee.PD_Basket_Type basketType = PD_Basket_Type.PD_Basket_TypeA;

		
	private void FinalizeAnimation ()
	{

		if(animEndSelector != null)
		{
			// Invoked on the layer, not on this object, so the callback still fires after this
			// GameObject is destroyed on the next line.
			parentLayer.Invoke(animEndSelector, 0.5f);
		}
		Destroy (gameObject);
	}

	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{

		// Splits 871 units into totalClumps + 1 equal integer spacings. With 3 clumps the spacing
		// is 871 / 4 = 217, so clumps fall as x passes -423, -206 and 11. Before DropClumps runs,
		// totalClumps is 0 and nothing drops.
		int distanceToTravel = 871;
		int destination = distanceToTravel/(totalClumps+1);

		if(droppedClumps < totalClumps)
		{
			if(transform.position.x >= (xPosToDropClump + destination))
			{
				int pollensToCreate = 1;
				// Without an info entry for this index, a clump holds one pollen.
				if(clumpInfoArray!=null && droppedClumps < clumpInfoArray.Count)
				{
					PD_Clump_Info clumpInfo = (PD_Clump_Info)clumpInfoArray[droppedClumps];
					pollensToCreate = clumpInfo.totalPollens;
				}
				Vector3 dropPos = transform.position;
				// Clumps appear 100 units below the bee's position.
				dropPos.y -= 100;
				parentLayer.DropClump(droppedClumps,pollensToCreate,dropPos);	
				xPosToDropClump += destination;
				droppedClumps++;
			}
		}
	}



	private void SlideOut ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (800, 380, transform.position.z), "time", 1.5f, "easeType", iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 330f), "time", 1.5f, "easeType", iTween.EaseType.linear, "oncomplete", "FinalizeAnimation", "oncompletetarget", gameObject));

		
	}

	private void SlideIn ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0, 230f, transform.position.z), "time", 1.5f, "easeType", iTween.EaseType.linear));
		// The slide-in ends at (0, 230), tilted to 340 degrees. Completion of its rotation tween
		// starts SlideOut, which flies to (800, 380) and then calls FinalizeAnimation.
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 340f), "time", 1.5f, "easeType", iTween.EaseType.linear, "oncomplete", "SlideOut", "oncompletetarget", gameObject));

	}

	private void AnimateBigBee ()
	{
		ArrayList animationFrames = PD_AnimDataParser.SharedInstance.GetFramesInfoForAnimation ("Anim_BigBee");
		
		sprite_bigBee.RunAnimationForFrames (animationFrames, null, null, false, "PollenDistribution/Sprites/",true);
	}

	public static PD_Big_Bee CreateBigBee (string name, PD_Big_Bee.PD_Basket_Type bType, PD_GameLayer pLayer)
	{
		PD_Big_Bee bigBee = new GameObject (name).AddComponent<PD_Big_Bee> ();
		bigBee.parentLayer = pLayer;
		
		bigBee.basketType = bType;
		
		bigBee.sprite_bigBee = RU_AnimateableSprite.CreateSpriteWithFrameName ("sprite_bigBee",
		                                                                       "pd_bigBee-1.png",
		                                                                        "PollenDistribution/Sprites/PD_SS_Assets",
		                                                                       true,
		                                                                       false);
		bigBee.sprite_bigBee.transform.parent = bigBee.transform;
		bigBee.sprite_bigBee.transform.localPosition = Vector3.zero;
		
		int basketTypeInt = (int)bType;
		bigBee.sprite_basket = RU_AnimateableSprite.CreateSpriteWithFrameName ("sprite_basket",
		                                                                       "pd_bee_basket_" + (basketTypeInt).ToString () + ".png",
		                                                                       "PollenDistribution/Sprites/PD_SS_Assets",
		                                                                       true,
		                                                                       false);
		bigBee.sprite_basket.transform.parent = bigBee.transform;
		// The basket sits below and to the right of the bee sprite and slightly in front of it.
		bigBee.sprite_basket.transform.localPosition = new Vector3 (28, -108, -2);
		
		return bigBee;
		
	}


	private void StartBigBeeAnimation ()
	{
		AnimateBigBee ();
		SlideIn ();
	}


	//Initiates bigbee animation and drops clumps from inside Bigbee basket.
	public void DropClumps (int clumpCount,string selector)
	{
		// selector names a PD_GameLayer method invoked 0.5 seconds after the bee leaves; null
		// skips the callback.
		animEndSelector = selector;
		totalClumps = clumpCount;
		StartBigBeeAnimation ();
	}

	//Initiates bigbee animation and drops clumps of multi type from inside Bigbee basket.
	public void DropClumps (ArrayList clumpsInfo,string selector)
	{
		animEndSelector = selector;
		// The clump count comes from the list, and each entry supplies its own pollen count in
		// Update.
		totalClumps = clumpsInfo.Count;
		clumpInfoArray = clumpsInfo;
		StartBigBeeAnimation ();
	}
		
}
