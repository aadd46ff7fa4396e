/*
 * Creates the stage scroll layer when the component starts and parents it under this object.
 * Callers can then jump to a stage by its tag or ask whether the layer is mid-slide.
 */
using UnityEngine;
using System.Collections;

public class ICC_BackgroundLayer : MonoBehaviour {
	public ICC_ScrollLayer scrollLayerStages;
	// Use this for initialization
	void Start () {
		CreateStageScrollLayer();
	}

	void CreateStageScrollLayer()
	{
		scrollLayerStages = ICC_CommonUtility.CreateScrollLayerForStages();
		scrollLayerStages.transform.parent = this.transform;
		scrollLayerStages.transform.localPosition = new Vector3(0, -490.0f, -10.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool JumpToStageWithTag(int sTag)
	{
		bool jumped = false;

		// Pages are checked in the layer's order and the first whose stage has a matching tag
		// wins; false means no page matched and the layer does not move.
		ArrayList pages = scrollLayerStages.GetAllPages();
		foreach (ICC_Page pg in pages) {
			GameObject obj = pg.GetCurrentObject();
			ICC_Stage stg = (ICC_Stage)obj.GetComponent(typeof(ICC_Stage));
			if(stg.stageTag == sTag)
			{
				scrollLayerStages.JumpToPage(pg.pageNo);
				jumped = true;
				break;
			}
		}

		return jumped;
	}

	public bool IsStageSliding()
	{
		if(scrollLayerStages.currentScrollState == ICC_ScrollLayer.ICCScrollState.kICCScrollStateSliding)
		{			
			return true;
		}

		return false;
	}
}
