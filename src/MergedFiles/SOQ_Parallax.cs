/*
 * Scrolls two background objects to the left in an endless leapfrog using iTween. When one reaches
 * leftScreenEndPos, it is placed just behind the other and sent left again. iTween calls the
 * completion methods by name on this GameObject, so the strings "repeatBackgroud1" and
 * "repeatBackgroud2" must match the method names exactly.
 */
using UnityEngine;

public class SOQ_Parallax : MonoBehaviour {

	public GameObject firstBackground;
	public GameObject secondBackground;
	private float leftScreenEndPos = -1365;
	private float rightScreenStartPos = 1358;
	private float width = 1362;
	public float movingSpeed = 0.5f;
	/// <summary>
	/// Duration in seconds of one move to leftScreenEndPos; the first background's opening move
	/// uses half of it, 18.5 seconds.
	/// </summary>
	float speed = 37;

	void Start () {

		// Shifts the first background left by 7. The second is then placed at the first's new x
		// plus the first's X scale, minus 14.
		firstBackground.transform.position = new Vector3 (firstBackground.transform.position.x -7, firstBackground.transform.position.y, firstBackground.transform.position.z);
		secondBackground.transform.position = new Vector3 (firstBackground.transform.position.x + firstBackground.transform.localScale.x -14, secondBackground.transform.position.y, secondBackground.transform.position.z);

		// The first background gets half the time, so the two reach the left end at different
		// moments and each restarts behind the other.
		iTween.MoveTo (firstBackground, iTween.Hash (
			"time", speed/2 ,
			"position", new Vector3 (leftScreenEndPos, firstBackground.transform.position.y, firstBackground.transform.position.z),
			"easetype", iTween.EaseType.linear,
			"oncompletetarget", gameObject,
			"oncomplete", "repeatBackgroud1"));

		iTween.MoveTo (secondBackground, iTween.Hash (
			"time", speed,
			"position", new Vector3 (leftScreenEndPos, secondBackground.transform.position.y, secondBackground.transform.position.z),
			"easetype", iTween.EaseType.linear,
			"oncompletetarget", gameObject,
			"oncomplete", "repeatBackgroud2"));
	}

	void repeatBackgroud1(){

		// Reads the second background's current position while it is still moving, and puts the
		// first at that x plus the second's X scale, minus 14.
		firstBackground.transform.position = new Vector3 (secondBackground.transform.position.x + secondBackground.transform.localScale.x-14, firstBackground.transform.position.y, firstBackground.transform.position.z);


		iTween.MoveTo (firstBackground, iTween.Hash (
			"time", speed,
			"position", new Vector3 (leftScreenEndPos, firstBackground.transform.position.y, firstBackground.transform.position.z),
			"easetype", iTween.EaseType.linear,
			"oncompletetarget", gameObject,
			"oncomplete", "repeatBackgroud1"));
	}
	void repeatBackgroud2(){

		// Same as repeatBackgroud1 with the two backgrounds' roles swapped.
		secondBackground.transform.position = new Vector3 (firstBackground.transform.position.x + firstBackground.transform.localScale.x-14, secondBackground.transform.position.y, secondBackground.transform.position.z);
		
		iTween.MoveTo (secondBackground, iTween.Hash (
			"time", speed,
			"position", new Vector3 (leftScreenEndPos, secondBackground.transform.position.y, secondBackground.transform.position.z),
			"easetype", iTween.EaseType.linear,
			"oncompletetarget", gameObject,
			"oncomplete", "repeatBackgroud2"));
	}

}
