/*
 * Shows download progress as one frame of a sprite set loaded at Start. SetProgress does nothing
 * until Start has run.
 */
using UnityEngine;

public class AGHSProgress : MonoBehaviour
{

	private Sprite[] allSprites;
	
	private SpriteRenderer spRenderer;
	
		// Use this for initialization
	void Start ()
	{
		
	
		allSprites = Resources.LoadAll<Sprite>("HomeScreenNew/Sprites/ProgressAnimation");
		spRenderer = gameObject.GetComponent<SpriteRenderer>();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void SetProgress(float _progress){
		
		if(allSprites == null || spRenderer == null){
			
			return;
		}
		// Progress is scaled by 50 and clamped to 0–49. For example, 0.5 selects frame 25 and 1.0
		// selects 49.
		_progress *= 50;
		
		int spriteNumber = (int)_progress;
		
		if(spriteNumber < 0){
			
			spriteNumber = 0;
			
		}
		if(spriteNumber > 49){
			
			spriteNumber = 49;
			
		}
		spRenderer.sprite = allSprites[spriteNumber];
		
	}
	
}
