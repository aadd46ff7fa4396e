using UnityEngine;
using System;

public class FWOBM_BubblesPositions
{
	private FWOBM_MainLayer parentLayer;
	// Use this for initialization
	public FWOBM_BubblesPositions ()
	{
		parentLayer = Camera.main.GetComponent<FWOBM_MainLayer>();
	}

	/// <summary>
	/// Set the bubbles positions. Arranges the bubbles in the row wise manner.
	/// </summary>
	public void SetBubblesPositions()
	{
		int count = 0;

		int newGap = 15;
		int countZ = parentLayer.bubblesList.Count;

		GameObject easyBubbleAccess = new GameObject();
		easyBubbleAccess.transform.localScale = Vector3.zero;
		easyBubbleAccess.transform.localPosition = Vector3.zero;
		
		foreach (GameObject newGameObject in parentLayer.bubblesList)
		{
			count++;
			// count resets to 0 after 3, so remainder runs 1, 2, 3 and picks the upper, lower and
			// flat midpoints in turn. It is never 0.
			int remainder = count % 4;
			FWOBM_Bubble newBubble = newGameObject.GetComponent<FWOBM_Bubble>();
			float xResult = 0;
			// True only for the first bubble, which is placed against the empty zero-size anchor
			// at the origin.
			if(countZ == parentLayer.bubblesList.Count)
			{
				xResult = easyBubbleAccess.transform.localPosition.x - ((easyBubbleAccess.transform.localScale.x + newBubble.Bubble.transform.localScale.x)/2) - newGap;
			}
			else
			{
				FWOBM_Bubble oldBubble = easyBubbleAccess.GetComponent<FWOBM_Bubble>();
				xResult = oldBubble.transform.localPosition.x - ((oldBubble.Bubble.transform.localScale.x + newBubble.Bubble.transform.localScale.x)/2) - newGap;
				
			}
			float yResult = BubbleYPosition (newBubble, remainder);
			float zResult = -80f;

			//If the height of the bubble is greater than a predifined threshold.
			if(newBubble.Bubble.transform.localScale.y >300)
			{
				//  Adjust the positions so that first bubble goes to the extreme right, second one goes to extreme left.
				//and the third one comes in the middle
				if(count ==1)
				{
					float screenWidth = 230;
					float x1 = screenWidth - newBubble.Bubble.transform.localScale.y /2;
					newGameObject.transform.localPosition = new Vector3 (x1, yResult, zResult);

				}
				else if(count ==2 )
				{
					float screenWidth = -400f;
					float y1 = screenWidth + (newBubble.Bubble.transform.localScale.y /2);
					newGameObject.transform.localPosition = new Vector3 (y1, yResult, zResult);
				}
				else
				{
					newGameObject.transform.localPosition = new Vector3 (0f, yResult, zResult);
				}
			}
			else
			{
				newGameObject.transform.localPosition = new Vector3 (xResult, yResult, zResult);
			}
			easyBubbleAccess = newGameObject;
			if(count ==3)
			{
				count =0;
			}
			countZ--;
		}
	}

	private float BubbleYPosition(FWOBM_Bubble _bubble ,int _positionPoint)
	{
		float midPoint = SetMidPoint (_positionPoint);
		// Half the spare height keeps the bubble's random spread inside 315. For example, a bubble
		// 115 tall gets ±100 around its midpoint.
		float distance = (FWOBM_Constants.halfYLengthOfScreenForBubble - _bubble.Bubble.transform.localScale.y)/2;

		float result = UnityEngine.Random.Range(midPoint - distance,midPoint + distance);
		return result;
	}

	private float SetMidPoint(int _positionPoint)
	{
		if(_positionPoint == 1)
		{
			return FWOBM_Constants.yUpperMidPoint;
		}
		else if(_positionPoint == 2)
		{
			return FWOBM_Constants.yLowerMidPoint;
		}
		else if(_positionPoint == 3)
		{
			return FWOBM_Constants.yFlatMidPoint;
		}
		else
		{
			// SetBubblesPositions never reaches this, since its remainder is always 1 to 3.
			return 0;
		}
	}

}
