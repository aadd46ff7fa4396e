/*
 * A Unity component declaring one private method whose body is empty.
 */
using UnityEngine;

public class BWTN_SceneSlider : MonoBehaviour {
	void SlideSceneTowardsLeft()
	{
	}
}
