// The bee beside the honey hive in Number Tracing: shakes "no" when the child leaves the path, nods "yes" when a stroke
// is done, and jumps for a finished number.
using UnityEngine;

public class BWTN_Bee : MonoBehaviour
{
	public void playNoAnimation()
	{
		iTween.Stop(gameObject);
		iTween.RotateBy(gameObject, iTween.Hash("z", 0.05f, "time", 0.2f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutSine));
		// Ends the ping-pong shake after 0.8 s and restores the rotation.
		Invoke("stopAnimation", 0.8f);
	}

	public void playYesAnimation()
	{
		// Cancels the pending stop, so it cannot cut the punch short.
		CancelInvoke("stopAnimation");
		stopAnimation();
		iTween.PunchScale(gameObject, iTween.Hash("amount", transform.localScale * 0.2f, "time", 0.6f));
	}

	public void playCelebration()
	{
		iTween.Stop(gameObject);
		iTween.MoveBy(gameObject, iTween.Hash("y", 60f, "time", 0.3f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutSine));
		Invoke("stopAnimation", 1.2f);
	}

	void stopAnimation()
	{
		iTween.Stop(gameObject);
		transform.localRotation = Quaternion.identity;
	}
}
