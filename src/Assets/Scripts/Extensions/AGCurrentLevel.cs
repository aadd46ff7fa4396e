/*
 * Reads and writes the text of this object's TextMesh as the current level.
 */
using UnityEngine;

public class AGCurrentLevel : MonoBehaviour {
	public string CurrentLevel {
		get { return GetComponent<TextMesh>().text; }
		set { GetComponent<TextMesh>().text = value; }
	}
}
