using UnityEngine;

// The sun over the Play Pen: when the pen opens, the day begins with the sun rising to its place.
public class JW_PP_DayTransition : MonoBehaviour
{
	public void startDayTransition()
	{
		Vector3 dayPosition = transform.localPosition;
		transform.localPosition = new Vector3(dayPosition.x, dayPosition.y - 300f, dayPosition.z);
		iTween.MoveTo(gameObject, iTween.Hash("position", dayPosition, "islocal", true, "time", 2f, "easetype", iTween.EaseType.easeInOutSine));
	}
}
