/*
 * Bobs the monster container endlessly: moveMonsterUp and moveMonsterDown each tween 10 units in
 * local y over half a second, and each names the other as its completion callback.
 */
using UnityEngine;

public class SK_MonsterContainerController : MonoBehaviour 
{
		
	// Use this for initialization
	void Start () 
	{
		moveMonsterUp();
	}
	
	private void moveMonsterUp()
	{
		Vector3 position = transform.localPosition;
		position.y += 10;
		// islocal keeps the bob relative to the parent body as it slides across the screen.
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "position", position, "oncomplete", "moveMonsterDown", "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
	}
	
	private void moveMonsterDown()
	{
		Vector3 position = transform.localPosition;
		position.y -= 10;
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "position", position, "oncomplete", "moveMonsterUp", "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
	}
}
