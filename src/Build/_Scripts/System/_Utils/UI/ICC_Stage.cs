/*
 * Component holding one stage's tag, sprites, positions and asset list; the background layer finds
 * a page's stage by comparing stageTag. CreateEmptyStage makes a bare GameObject named ICC_Stage
 * carrying this component.
 */
using UnityEngine;
using System.Collections;

public class ICC_Stage : MonoBehaviour {

	public int stageTag = -1;
	public GameObject sprite_stage = null;
	public Vector3 position_stage = Vector3.zero;
	public GameObject sprite_stage_bg = null;
	public Vector3 position_stage_bg = Vector3.zero;
	public ArrayList stageAssets = null;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static ICC_Stage CreateEmptyStage()
	{
		ICC_Stage stage = new GameObject("ICC_Stage").AddComponent<ICC_Stage>();
		return stage;
	}

	public void RunStageAnimation(object target, string animationEndSelector, ICC_ScrollLayer.ICCScrollDirection direction)
	{
	}
}
