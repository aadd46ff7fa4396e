using UnityEngine;

// On the Main Camera: the whale blows a bubble with the asked number every few seconds; the bubble rises and pops.
// The bubbles are kept in FWOBM_MainLayer.QuestionBubbleList, which the main layer clears when a question ends.
public class FWOBM_QuestionBubbles : MonoBehaviour
{
	private FWOBM_MainLayer parentLayer;

	public void CreateAndRunBubble()
	{
		parentLayer = GetComponent<FWOBM_MainLayer>();
		InvokeRepeating("RunQuestionBubble", 0f, 5f);
	}

	void RunQuestionBubble()
	{
		GameObject createdGameobject = null;
		GameObject questionBubble = createdGameobject.CreateSpriteWithSize("FWOBM_QuestionBubble", 120f, 120f, false);
		questionBubble.SetTexture2D("FW_ObjectBasedMath/Textures/bubble_" + FWOBM_DataManager.getSharedInstance().MathOperation);
		questionBubble.transform.position = new Vector3(FWOBM_Constants.screenWidth * 0.42578125f + AGUtility.DeviceWidthOffset(), -FWOBM_Constants.screenHeight * 0.05f, -60);

		GameObject questionNumber = new GameObject("FWOBM_QuestionNumber");
		TextMesh numberText = questionNumber.AddComponent<TextMesh>();
		questionNumber.AddComponent<MeshRenderer>();
		numberText.text = parentLayer.randomQuestionNumber.ToString();
		numberText.anchor = TextAnchor.MiddleCenter;
		questionNumber.transform.parent = questionBubble.transform;
		questionNumber.transform.localPosition = new Vector3(0, 0, -1);

		parentLayer.QuestionBubbleList.Add(questionBubble);
		iTween.MoveTo(questionBubble, iTween.Hash("position", new Vector3(questionBubble.transform.position.x - 60, FWOBM_Constants.screenHeight * 0.4f, -60), "time", 3.5f, "easetype", iTween.EaseType.easeOutSine));
		Invoke("BubblePopAnimation", 3.5f);
	}

	// The oldest question bubble pops at the top.
	void BubblePopAnimation()
	{
		GameObject questionBubble = (GameObject)parentLayer.QuestionBubbleList[0];
		parentLayer.QuestionBubbleList.RemoveAt(0);
		iTween.ScaleTo(questionBubble, iTween.Hash("scale", Vector3.zero, "time", 0.2f));
		Destroy(questionBubble, 0.25f);
	}

	public void CancelInvokeForQuestionBubble()
	{
		CancelInvoke("RunQuestionBubble");
	}

	public void CancleInvokeForBubblePopAnimation()
	{
		CancelInvoke("BubblePopAnimation");
	}
}
