using UnityEngine;

// On the Main Camera: a hand that shows the child what to do - slash across a bubble, drag a bubble to the whale,
// or drag one bubble onto another. When the hand is done the bubbles may be dragged again.
public class FWOBM_TutorialHandAnimation : MonoBehaviour
{
	private float handTime = 1.5f;

	public void SlashToSpiltHandAnimation(Vector3 localPos, Vector2 bubbleScale)
	{
		Vector3 from = new Vector3(localPos.x - bubbleScale.x * 0.75f, localPos.y + bubbleScale.y * 0.75f, -95);
		Vector3 to = new Vector3(localPos.x + bubbleScale.x * 0.75f, localPos.y - bubbleScale.y * 0.75f, -95);
		RunHand(from, to);
	}

	public void DragOnlyHandAnimation(Vector3 bubblePos)
	{
		RunHand(new Vector3(bubblePos.x, bubblePos.y, -95), new Vector3(450 + AGUtility.DeviceWidthOffset(), bubblePos.y, -95));
	}

	public void DragToCombinehandAnimation(Vector3 fromBubblePos, Vector3 toBubblePos)
	{
		RunHand(new Vector3(fromBubblePos.x, fromBubblePos.y, -95), new Vector3(toBubblePos.x, toBubblePos.y, -95));
	}

	void RunHand(Vector3 from, Vector3 to)
	{
		GameObject createdGameobject = null;
		GameObject hand = createdGameobject.CreateSpriteWithSize("FWOBM_TutorialHand", 100f, 120f, 0.3f, 0.9f, false);
		hand.SetTexture2D("FW_ObjectBasedMath/Textures/FWOBM_Hand");
		hand.transform.position = from;
		iTween.MoveTo(hand, iTween.Hash("position", to, "time", handTime, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutSine,
			"oncomplete", "HandAnimationEnded", "oncompletetarget", gameObject, "oncompleteparams", hand));
	}

	void HandAnimationEnded(GameObject hand)
	{
		Destroy(hand);
		FWOBM_Bubble.tutorialAnimationCheck = false;
	}
}
