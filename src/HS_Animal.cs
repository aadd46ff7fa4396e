using UnityEngine;
using System.Collections;

// On a hidden animal (it peeks out of its hiding spot, flies up to the bar when found) and on a reference bubble (it grows
// for a moment when tapped).
public class HS_Animal : MonoBehaviour {
	
	const float PEEK_HEIGHT = 40f;
	
	bool isMoving;
	
	// The hint: the animal rises out of its spot and hides again; then the player may tap again.
	public void moveAnimalUp()
	{
		if(isMoving)
			return;
		isMoving = true;
		iTween.MoveBy(gameObject, iTween.Hash("amount", new Vector3(0, PEEK_HEIGHT, 0), "time", 0.5f, "easetype", iTween.EaseType.easeOutSine));
		iTween.MoveBy(gameObject, iTween.Hash("amount", new Vector3(0, -PEEK_HEIGHT, 0), "time", 0.5f, "delay", 1f,
			"easetype", iTween.EaseType.easeInSine, "oncomplete", "peekDone"));
	}
	
	void peekDone()
	{
		isMoving = false;
		HS_GameController.touchEnabled = true;
	}
	
	public void scaleUp()
	{
		Vector3 scale = transform.localScale;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scale * 1.2f, "time", 0.3f, "easetype", iTween.EaseType.easeOutSine));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scale, "time", 0.3f, "delay", 0.3f, "easetype", iTween.EaseType.easeInSine));
	}
	
	// Found: the animal jumps up and flies off to the top right, shrinking.
	public void moveUpRightSelectedAnimal()
	{
		iTween.Stop(gameObject);
		Vector3 scale = transform.localScale;
		iTween.MoveBy(gameObject, iTween.Hash("amount", new Vector3(0, 60f, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutSine));
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(600f, 450f, transform.position.z), "time", 1f, "delay", 0.3f,
			"easetype", iTween.EaseType.easeInSine));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scale * 0.3f, "time", 1f, "delay", 0.3f));
	}
	
	public void removeCollider()
	{
		Destroy(collider);
	}
}
