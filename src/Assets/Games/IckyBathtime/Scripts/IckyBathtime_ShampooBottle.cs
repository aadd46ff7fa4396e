/*
 * Raises a shampoo bottle 20 local units when selected and lowers it back when deselected, over
 * half a second from a rest position taken on enable. It also holds the two materials the shampoo
 * script puts on lather and particles, and maps the bottle's object name to a fixed color.
 */
using UnityEngine;

public class IckyBathtime_ShampooBottle : MonoBehaviour {
	
	public bool isSelected;
	private Vector3 actualPos;
	
	public Material ShampooLatherMaterial;
	public Material BubbleParticleMaterial;
	
	void OnEnable(){
		// Captured on every enable, so both moves are relative to the local position at that
		// moment.
		actualPos = gameObject.transform.localPosition;
	}
	
	public void selectShampoo()
	{
		isSelected = true;
		iTween.MoveTo(gameObject, iTween.Hash(
			"y", actualPos.y + 20f,
			"time", 0.5f,
			"easetype", iTween.EaseType.easeInOutSine,
			"islocal", true));
	}
	
	public void deSelectShampoo()
	{
		isSelected = false;
		iTween.MoveTo(gameObject, iTween.Hash(
		"y", actualPos.y,
		"time", 0.5f,
		"easetype", iTween.EaseType.easeInOutSine,
		"islocal", true));
	}
	
	public Color getShampooColor()
	{
		if(gameObject.name == "Happy_BlueShampoo")
		{
			// Channels are 0–255 values divided by 255 into Unity's 0–1 range; an unmatched name
			// falls through to white.
			return new Color(125.0f/255.0f, 169.0f/255.0f, 255.0f/255.0f);
		}
		if(gameObject.name == "Dark_BlueShampoo")
		{
			return new Color(15.0f/255.0f, 65.0f/255.0f, 165.0f/255.0f);
		}
		if(gameObject.name == "GreenShampoo")
		{
			return new Color(13.0f/255.0f, 168.0f/255.0f, 79.0f/255.0f);
		}
		if(gameObject.name == "PurpleShampoo")
		{
			return new Color(131.0f/255.0f, 35.0f/255.0f, 216.0f/255.0f);
		}
		if(gameObject.name == "RedShampoo")
		{
			return new Color(216.0f/255.0f, 35.0f/255.0f, 61.0f/255.0f);
		}
		if(gameObject.name == "YellowShampoo")
		{
			return new Color(216.0f/255.0f, 211.0f/255.0f, 35.0f/255.0f);
		}
		
		return new Color(1, 1, 1);
	}
}
