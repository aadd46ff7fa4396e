/*
 * Spins the object endlessly about z. rotation1 and rotation2 each tween linearly over 8/30 s, to
 * 180° and then 360°, and each one's oncomplete starts the other.
 */
using UnityEngine;

public class CW_SG_TrainBogieTyre : MonoBehaviour {

    private float fps = 1.0f / 30.0f;
    // Use this for initialization
    void Start () {
		rotation1();
	}
	
    void rotation1() {
        iTween.RotateTo(gameObject, iTween.Hash("time",fps*8,"rotation",new Vector3(0,0,180),"easetype",iTween.EaseType.linear,"oncomplete","rotation2"));
    }

    void rotation2() {
        iTween.RotateTo(gameObject, iTween.Hash("time",fps*8,"rotation",new Vector3(0,0,360),"easetype",iTween.EaseType.linear,"oncomplete","rotation1"));
    }
}
