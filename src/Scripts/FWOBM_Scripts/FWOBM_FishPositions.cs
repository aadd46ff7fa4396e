using UnityEngine;
using System.Collections;

// Lays the fish of a bubble out in rows inside it, the bubble (FWOBM_Bubble.Bubble) at the parent's centre.
public class FWOBM_FishPositions
{
	public void setFishesPositions(ArrayList fishes, GameObject bubbleParent)
	{
		FWOBM_Bubble bubble = bubbleParent.GetComponent<FWOBM_Bubble>();
		float bubbleWidth = bubble.Bubble.transform.localScale.x;

		int columns = Mathf.CeilToInt(Mathf.Sqrt(fishes.Count));
		int rows = Mathf.CeilToInt((float)fishes.Count / columns);
		float cellWidth = bubbleWidth * 0.6f / columns;
		float cellHeight = bubbleWidth * 0.6f / rows;

		for (int i = 0; i < fishes.Count; i++) {
			GameObject fish = (GameObject)fishes[i];
			int column = i % columns;
			int row = i / columns;
			fish.transform.localPosition = new Vector3((column - (columns - 1) / 2f) * cellWidth, ((rows - 1) / 2f - row) * cellHeight, -1);
		}
	}
}
