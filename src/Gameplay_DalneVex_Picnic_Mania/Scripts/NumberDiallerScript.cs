// The number dialler of Picnic's "how many" questions: digits 1-9 shown over the table or the plate/tray that asks.
// A tapped digit answers the container's question (container.diallerNumberTapped(correct)); after a while without an
// answer it runs the counting tutorial: the container's foods throb one by one (counted aloud when asked) and the
// right digit is pointed out.
using UnityEngine;
using System.Collections;

public class NumberDiallerScript : MonoBehaviour
{
	public GameObject container;

	private int foodType;
	private bool shouldPlayCountingVoiceOver = true;
	private bool idleHasBeenReset;

	// gameObjectType: 1 over the table, 0 over a plate or tray (smaller).
	public static GameObject getNumberDialler(int gameObjectType, int foodType)
	{
		GameObject dialler = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.prefabPath + "NumberDialler")) as GameObject;
		if(gameObjectType == 0)
		{
			dialler.transform.localScale = dialler.transform.localScale * 0.6f;
		}
		dialler.GetComponent<NumberDiallerScript>().foodType = foodType;
		return dialler;
	}

	void Start()
	{
		PicnicEventHandler.sharedHandlre().mainLayer.scheduleDialerAnimationWithInterval(PicnicConstants.NO_INTERACTION_TIME);
	}

	// The digit under the tap (a child named after it) answers the question.
	void objectTapped(Hashtable touch)
	{
		Vector3 position = Camera.main.ScreenToWorldPoint((Vector2)touch["Position"]);
		Transform digit = null;
		float nearest = float.MaxValue;
		foreach(Transform child in transform)
		{
			float distance = Vector2.Distance(child.position, position);
			if(distance < nearest)
			{
				nearest = distance;
				digit = child;
			}
		}
		if(digit == null)
			return;

		PicnicEventHandler.sharedHandlre().mainLayer.unScheduleDiallerAnimation();
		iTween.PunchScale(digit.gameObject, iTween.Hash("amount", new Vector3(0.3f, 0.3f, 0f), "time", 0.5f));
		bool correct = int.Parse(digit.name) == correctNumber();
		if(!correct)
		{
			idleHasBeenReset = true;
			PicnicEventHandler.sharedHandlre().mainLayer.scheduleDialerAnimationWithInterval(PicnicConstants.NO_INTERACTION_TIME);
		}
		container.SendMessage("diallerNumberTapped", correct);
	}

	int correctNumber()
	{
		PicnicGameManager table = container.GetComponent<PicnicGameManager>();
		if(table != null)
			return table.question.number;
		PlateLayerScript plate = container.GetComponent<PlateLayerScript>();
		if(plate != null)
			return plate.question.number;
		return container.GetComponent<TrayLayerScript>().question.number;
	}

	public void animateNumberDigit(int digit)
	{
		Transform digitObject = transform.Find(digit.ToString());
		if(digitObject != null)
		{
			iTween.PunchScale(digitObject.gameObject, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0f), "time", 1.0f));
		}
	}

	public void removediallerAnimationForTutorial()
	{
		foreach(Transform child in transform)
		{
			iTween.Stop(child.gameObject);
			child.localScale = Vector3.one;
		}
	}

	// After a wrong answer and a while idle the foods are counted aloud; true when that count was started.
	public bool checkForVoiceOverAfterIdle()
	{
		if(idleHasBeenReset == false)
			return false;

		idleHasBeenReset = false;
		shouldPlayCountingVoiceOver = true;
		runDialerTutorialAnimation();
		return true;
	}

	public void runDialerTutorialAnimation()
	{
		Hashtable hash = new Hashtable();
		hash.Add("ShouldCountVo", shouldPlayCountingVoiceOver);
		hash.Add("foodType", foodType);
		container.SendMessage("triggerVibration", hash);
		PicnicEventHandler.sharedHandlre().mainLayer.scheduleDialerAnimationWithInterval(PicnicConstants.NO_INTERACTION_TIME);
	}

	public void setShouldPlayCountingVoiceOver(bool play)
	{
		shouldPlayCountingVoiceOver = play;
	}

	public bool getidleHasBeenReset()
	{
		return idleHasBeenReset;
	}
}
