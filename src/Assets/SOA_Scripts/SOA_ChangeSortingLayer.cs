/*
 * On Awake, puts this object's SpriteRenderer, if any, on the configured sorting layer.
 */
using UnityEngine;

public class SOA_ChangeSortingLayer : MonoBehaviour {
	
	public string sortingLayerName;
	
	void Awake ()
	{
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		if (spriteRenderer != null) {
			spriteRenderer.sortingLayerName = sortingLayerName;
		}
	}
}
