/*
 * Sets up and plays the per-type behaviour of a placed sticker, chosen by the stickerType string.
 * changeStickerAnchorPoint moves the sprite's anchor and shifts the object and its box collider to
 * match. playStickerAnimation either shakes the sticker with short skew-and-move steps (Taxi,
 * Plants, Tree) or plays a loaded animation clip. The skew helpers all act on skewObj, so
 * playStickerAnimation sets skewObj before it calls or schedules them.
 */
using UnityEngine;

public class SHW_CS_Sticker : MonoBehaviour
{
	// Skew Related Code 
	GameObject skewObj;
	/// <summary>
	/// stickerType is compared with fixed names such as "Dog" or "Taxi"; any other value falls to
	/// the default anchor and the clip branch.
	/// </summary>
	public string stickerName=string.Empty;
	public string stickerType=string.Empty;
	string animationName=string.Empty;
	
	public void changeStickerAnchorPoint()
	{
		// The collider keeps the width and height of its current bounds but gets a depth of 100,
		// and this runs before the switch.
		BoxCollider colliderOfGO=GetComponent<BoxCollider>();
		colliderOfGO.size = new Vector3(collider.bounds.size.x, collider.bounds.size.y, 100.0f);
		// In each non-default case the offset is half the bounds size, applied in opposite
		// directions to the position and the collider center. For a TrafficLight 200 units tall,
		// the local y becomes -100 and the collider center y becomes +100.
		switch(stickerType)
		{
		case "Dog" :
			Cocos2DExtensions.SetAnchorPoint(gameObject, 1.0f, 0.5f);
			// For "Dog" the parent's local position is moved, not this object's.
			gameObject.transform.parent.localPosition = new Vector3(0, -(collider.bounds.size.y/2), 0);
			colliderOfGO.center=new Vector3(-(collider.bounds.size.x/2),0,0);
			break;
		case "SkateBoard" :
			Cocos2DExtensions.SetAnchorPoint(gameObject, 1.0f, 0.0f);
			gameObject.transform.localPosition = new Vector3(0, 0, 0);
			colliderOfGO.center=new Vector3(-(collider.bounds.size.x/2),collider.bounds.size.y/2,0);
			break;
		case "TrafficLight" :
			Cocos2DExtensions.SetAnchorPoint(gameObject, 0.5f, 0.0f);
			gameObject.transform.localPosition = new Vector3(0, -(collider.bounds.size.y/2), 0);
			colliderOfGO.center=new Vector3(0,collider.bounds.size.y/2,0);
			break;
		case "Plants" :
			Cocos2DExtensions.SetAnchorPoint(gameObject, 0.5f, 0.0f);
			gameObject.transform.localPosition = new Vector3(0, -(collider.bounds.size.y/2), 0);
			colliderOfGO.center=new Vector3(0,collider.bounds.size.y/2,0);
			break;
		case "Tree" :
			Cocos2DExtensions.SetAnchorPoint(gameObject, 0.5f, 0.0f);
			gameObject.transform.localPosition = new Vector3(0, -(collider.bounds.size.y/2), 0);
			colliderOfGO.center=new Vector3(0,collider.bounds.size.y/2,0);
			break;
		case "LightningCloud" :
			Cocos2DExtensions.SetAnchorPoint(gameObject, 0.5f, 1.0f);
			gameObject.transform.localPosition = new Vector3(0, 0, 0);
			colliderOfGO.center=new Vector3(0,-(collider.bounds.size.y/2),0);
			break;
		default :
			Cocos2DExtensions.SetAnchorPoint(gameObject, 0.5f, 0.5f);
			break;
		}
	}
	
	// Skew To Right and Move SetAnchor
	void plant_skewToRightAndMove()
	{
		// The same 0.05 is used both as the skew amount and as the x distance of the move, and
		// both run for 0.1 seconds.
		float radians = 0.05f;//0.05
		float duration = 0.1f;//0.1
		
		// null is passed where the taxi version passes its opposite step, so each plant step
		// stands alone.
		Cocos2DExtensions.AnimateSkewTo(skewObj, -radians, 0, duration, null);
		
		iTween.MoveTo(skewObj, iTween.Hash ("position", new Vector3(skewObj.transform.localPosition.x - radians,
		                                                            skewObj.transform.localPosition.y ,
		                                                            skewObj.transform.localPosition.z),
		                                    "islocal",true,"time", duration));
	}
	
	void plant_skewToLeftAndMove()
	{
		float radians = 0.05f;//0.05
		float duration = 0.1f;//0.1
		Cocos2DExtensions.AnimateSkewTo(skewObj, radians, 0, duration,null);
		
		// The move is relative to the local x read when the call starts, so a matching right step
		// cancels it.
		iTween.MoveTo(skewObj, iTween.Hash ("position", new Vector3(skewObj.transform.localPosition.x + radians,
		                                                            skewObj.transform.localPosition.y ,
		                                                            skewObj.transform.localPosition.z),
		                                    "islocal",true,"time", duration));	
	}
	
	void taxi_skewToRightAndMove()
	{
		float radians = 0.075f;
		float duration = 0.1f;//0.1
		
		// taxi_skewToLeftAndMove is passed as the last argument, so each right step hands over to
		// a left step.
		Cocos2DExtensions.AnimateSkewTo(skewObj, -radians, 0, duration, taxi_skewToLeftAndMove);
		
		iTween.MoveTo(skewObj, iTween.Hash ("position", new Vector3(skewObj.transform.localPosition.x - radians,
		                                                            skewObj.transform.localPosition.y ,
		                                                            skewObj.transform.localPosition.z),
		                                    "islocal",true,"time", duration));
	}
	
	void taxi_skewToLeftAndMove()
	{
		float radians = 0.075f;
		float duration = 0.1f;//0.1
		Cocos2DExtensions.AnimateSkewTo(skewObj, radians, 0, duration,null);
		
		iTween.MoveTo(skewObj, iTween.Hash ("position", new Vector3(skewObj.transform.localPosition.x + radians,
		                                                            skewObj.transform.localPosition.y ,
		                                                            skewObj.transform.localPosition.z),
		                                    "islocal",true,"time", duration));	
	}
	
	public void  playStickerAnimation()
	{
		// The skew branches run only when no CCSkewTo component is on the object.
		if(stickerType == "Taxi")
		{
			CCSkewTo ccSkewTo = gameObject.GetComponent<CCSkewTo>();
			if (ccSkewTo== null)
			{
				skewObj=gameObject;
				taxi_skewToRightAndMove();
				// The Taxi shake is started once now and again after 0.2 seconds.
				Invoke("taxi_skewToRightAndMove",0.2f);
			}
		}
		
		else if(stickerType == "Plants" || stickerType == "Tree")
		{
			CCSkewTo ccSkewTo = gameObject.GetComponent<CCSkewTo>();
			if (ccSkewTo== null)
			{
				skewObj = gameObject;
				// Steps alternate at 0, 0.2, 0.3 and 0.4 seconds: right, left, right, left. This
				// gives -0.05 +0.05 -0.05 +0.05, a net x change of 0.
				plant_skewToRightAndMove();
				Invoke("plant_skewToLeftAndMove",0.2f);
				Invoke("plant_skewToRightAndMove",0.3f);
				Invoke("plant_skewToLeftAndMove",0.4f);
			}
		}
		else
		{ 
			// The clip name is the type plus "Sticker", so a "Dog" sticker loads and plays
			// "DogSticker" from SHW_CS_Constants.AnimationsPath.
			animationName=stickerType+"Sticker";
			AnimationClip aniClip = (AnimationClip) LoadLocalGame.getAssetAccordingToAvailableResource(SHW_CS_Constants.AnimationsPath + animationName);
			animation.AddClip(aniClip,animationName);
			animation.Play(animationName);  
		}
	}


}
