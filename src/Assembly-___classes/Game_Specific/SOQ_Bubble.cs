/*
 * Builds one bubble of fish from prefabs and moves it with iTween. The constructor instantiates a
 * Bubble prefab whose child 0 is the animated bubble and child 1 is a wrapper. It then creates
 * noOfFishes fish prefabs named by getFishName and lays them out inside the wrapper with
 * getFishPositionInBubble. Callers keep the instance and read its bubble, animator and fish list,
 * and SOQ_SeaBus later reparents those fish onto its seats. Moves target the prefab root, which is
 * the bubble's parent, so the bubble and its fish travel together.
 */
using UnityEngine;
using System.Collections;   

public class SOQ_Bubble : MonoBehaviour
{
	/// <summary>
	/// Child 0 of the instantiated prefab; its parent transform is the root that every move in this
	/// class targets.
	/// </summary>
	GameObject bubble;
	ArrayList fishes;
	/// <summary>
	/// Zero vector until setInitialPosition is called; SOQ_BubbleController stores the spawn point
	/// here so moveToInitialPosition has somewhere to return to.
	/// </summary>
	Vector3 bubbleInitialPosition;
	Animator bubbleAnimator;

	public SOQ_Bubble(int noOfFishes, short fishId){

				GameObject b = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SOQ_Utils.PREFEB_PATH + "/Bubble"));
				bubble = b.transform.GetChild(0).gameObject;
				bubbleAnimator = bubble.GetComponent<Animator>();
				GameObject bubbleWrapper = b.transform.GetChild(1).gameObject;
				// Bubbles holding one to three fish are drawn at 0.7 scale on x and y with z set
				// to 0; larger counts keep the prefab's scale.
				if((noOfFishes == 1)||(noOfFishes == 2)||(noOfFishes == 3))
				{
						bubble.transform.localScale = new Vector3(0.7f,0.7f,0f);
				}

				fishes = new ArrayList();
				for(int i = 0; i < noOfFishes; i++)
				{
			// Every fish in one bubble uses the same prefab, chosen by fishId.
			GameObject o = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SOQ_Utils.PREFEB_PATH + "/"+getFishName(fishId)));
			Debug.Log("Fish Path:  "+SOQ_Utils.PREFEB_PATH + "/"+getFishName(fishId));				
			o.transform.parent = bubbleWrapper.transform;
						// The fish is parented before it is positioned, so the layout offsets are
						// local to the wrapper; for example, the second of two fish sits at (60,
						// 0, 5).
						o.transform.localPosition = getFishPositionInBubble(noOfFishes, i);
						fishes.Add(o);
				}
	}



	public SOQ_Bubble()
	{
	}

	/// <summary>
	/// Maps a fish id to a prefab name by comparing it with the SOQ_Utils.FishType values. An
	/// unmatched id falls back to SOQ_GreenSquid, the same name the GREEN_SQUID case returns.
	/// SOQ_SeaBus also calls this with its BusType.
	/// </summary>
	public static string getFishName(short id)
	{
		switch (id)
		{
			case ((int)SOQ_Utils.FishType.BLUE_FISH):
				return "SOQ_BlueFish";
			case ((int)SOQ_Utils.FishType.GREEN_FISH):
				return "SOQ_GreenFish";
			case ((int)SOQ_Utils.FishType.YELLOW_FISH):
				return "SOQ_YellowFish";
			case ((int)SOQ_Utils.FishType.PURPLE_FISH):
				return "SOQ_PurpleFish";
			case ((int)SOQ_Utils.FishType.PINK_FISH):
				return "SOQ_PinkFish";
			case ((int)SOQ_Utils.FishType.BLUE_SQUID):
				return "SOQ_BlueSquid";
			case ((int)SOQ_Utils.FishType.PURPLE_SQUID):
				return "SOQ_PurpleSquid";
			case ((int)SOQ_Utils.FishType.YELLOW_SQUID):
				return "SOQ_YellowSquid";
			case ((int)SOQ_Utils.FishType.GREEN_SQUID):
				return "SOQ_GreenSquid";
			default:
				return "SOQ_GreenSquid";
		}
	}

	public Animator getAnimator()
	{
		return bubbleAnimator;
	}

	public void setInitialPosition(Vector3 position)
	{
		bubbleInitialPosition = position;
	}

	public GameObject getBubble()
	{
			return bubble;
	}

	public ArrayList getFishes()
	{
		return fishes;
	}

	public int getumberOfFishes()
	{
		return fishes.Count;
	}

	public void moveToInitialPosition()
	{
		// Tweens the prefab root, not the bubble child, linearly over 2 seconds to the stored
		// initial position. No completion message is named, so nothing is called when it arrives.
		iTween.MoveTo(bubble.transform.parent.transform.gameObject, iTween.Hash("time", 2, "position", bubbleInitialPosition, "easetype", iTween.EaseType.linear, "oncompletetarget", bubble));
	}

	public void moveBackToBus(SOQ_SeaBus seaBus)
	{
		// A 0.3 second linear tween of the root onto the bus driver's current world position.
		// iTween then sends the message test to the driver object, and SOQ_LiveSeaBus.test is a
		// method of that name, which calls reFitBubbleForScrollingMode.
		iTween.MoveTo(bubble.transform.parent.transform.gameObject, iTween.Hash("time", 0.3f, "position", seaBus.getBusDriver().transform.position, "easetype", iTween.EaseType.linear, "oncompletetarget",  seaBus.getBusDriver(), "oncomplete", "test"));
	}

	/// <summary>
	/// Fixed local layouts for 1 to 10 fish, set mostly in rows of up to three or four. Every slot
	/// shares z = 5, so all fish draw at the same depth inside the wrapper.
	/// </summary>
	private Vector3 getFishPositionInBubble(int totalFishes, int currentElement)
	{
		int zFactor = 5;

		switch (totalFishes)
		{
			case 1:
				switch (currentElement)
				{
					case 0:
						return new Vector3(0, 0, zFactor);
				}
				break;

			case 2:
				switch(currentElement)
				{
					case 0:
						return new Vector3(-60, 0, zFactor);
					case 1:
						return new Vector3(60, 0, zFactor);
				}
				break;
			case 3:
				switch(currentElement)
				{
					case 0:
						return new Vector3(-65, -25, zFactor);
					case 1:
						return new Vector3(0, 50, zFactor);
					case 2:
						return new Vector3(65, -25, zFactor);
				}
				break;
			case 4:
				switch(currentElement)
				{
					case 0:
						return new Vector3(-50, 55, zFactor);
					case 1:
						return new Vector3(62, 55, zFactor);
					case 2:
						return new Vector3(-50, -40, zFactor);
					case 3:
						return new Vector3(62, -40, zFactor);
				}
				break;
			case 5:
				switch(currentElement)
				{
					case 0:
						return new Vector3(-78, 65, zFactor);
					case 1:
						return new Vector3(84, 65, zFactor);
					case 2:
						return new Vector3(5, 0, zFactor);
					case 3:
						return new Vector3(-78,-42,zFactor);
					case 4:
						return new Vector3(84,-42,zFactor);
				}
				break;
			case 6:
				switch(currentElement)
				{
					case 0:
						return new Vector3(-83, 43, zFactor);
					case 1:
						return new Vector3(0, 43, zFactor);
					case 2:
						return new Vector3(83, 43, zFactor);
					case 3:
						return new Vector3(-83, -43, zFactor);
					case 4:
						return new Vector3(0, -43, zFactor);
					case 5:
						return new Vector3(83, -43, zFactor);
				}
				break;
			case 7:
				switch(currentElement)
				{
					case 0:
						return new Vector3(-83, 63, zFactor);
					case 1:
						return new Vector3(0, 63, zFactor);
					case 2:
						return new Vector3(83, 63, zFactor);
					case 3:
						return new Vector3(0, 0, zFactor);
					case 4:
						return new Vector3(-83, -63, zFactor);
					case 5:
						return new Vector3(0, -63, zFactor);
					case 6:
						return new Vector3(83, -63, zFactor);
				}
				break;
			case 8:
				switch(currentElement)
				{
					case 0:
						return new Vector3(-83, 63, zFactor);
					case 1:
						return new Vector3(0, 63, zFactor);
					case 2:
						return new Vector3(83, 63, zFactor);
					case 3:
						return new Vector3(-40, 0, zFactor);
					case 4:
						return new Vector3(40, 0, zFactor);
					case 5:
						return new Vector3(-83, -63, zFactor);
					case 6:
						// The literal 5 equals zFactor, so these two slots sit at the same depth
						// as the rest.
						return new Vector3(0, -63, 5);
					case 7:
						return new Vector3(83, -63, 5);
				}
				break;
			case 9:
				switch(currentElement)
				{
					case 0:
						return new Vector3(-83, 63, zFactor);
					case 1:
						return new Vector3(0, 63, zFactor);
					case 2:
						return new Vector3(83, 63, zFactor);
					case 3:
						return new Vector3(-83, 0, zFactor);
					case 4:
						return new Vector3(0, 0, zFactor);
					case 5:
						return new Vector3(83, 0, zFactor);
					case 6:
						return new Vector3(-83, -63, zFactor);
					case 7:
						return new Vector3(0, -63, zFactor);
					case 8:
						return new Vector3(83, -63, zFactor);
				}
				break;
			case 10:
				switch(currentElement)
				{
					case 0:
						return new Vector3(-95, 75, zFactor);
					case 1:
						return new Vector3(-35, 75, zFactor);
					case 2:
						return new Vector3(27, 75, zFactor);
					case 3:
						return new Vector3(91, 75, zFactor);
					case 4:
						return new Vector3(-35, 3, zFactor);
					case 5:
						return new Vector3(27, 3, zFactor);
					case 6:
						return new Vector3(-95, -60, zFactor);
					case 7:
						return new Vector3(-35, -60, zFactor);
					case 8:
						return new Vector3(27, -60, zFactor);
					case 9:
						return new Vector3(91, -60, zFactor);
				}
				break;
			// A count outside 1 to 10 lands here. An index past the count breaks out to the final
			// return. Either way the fish is placed at the wrapper's origin.
			default:
				return new Vector3(0,0,0);
		}
		return new Vector3(0, 0, 0);
	}
}
