using System.Collections;
using UnityEngine;

// The lunch-box mode of Counting up to 10: a crab chef holding a bubble with the kind to count, and a row of bowls on the
// table, one per number; a bowl keeps the tag FW_Counting_BowlNotOccupied until its fish is served.
public class LunchBoxMode : MonoBehaviour 
{
	public ArrayList allBowlsList = new ArrayList();
	
	GameObject crabChef;
	float BOWL_SPACING = 130;
	float BOWL_Y = -330;
	
	public void createCrabChef()
	{
		crabChef = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Prefabs/CrabChefPrefab")) as GameObject;
	}
	
	// the bubble over the chef shows the kind of fish to count
	public void createReferentBubble(string type)
	{
		GameObject referentBubble = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Prefabs/ReferentBubblePrefab")) as GameObject;
		referentBubble.transform.parent = crabChef.transform;
		referentBubble.transform.FindChild("Referent").renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Sprites/FW_" + type + "Image") as Texture;
	}
	
	public void createBowls(int count)
	{
		allBowlsList = new ArrayList();
		for(int i = 0; i < count; i++)
		{
			GameObject bowl = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Prefabs/BowlPrefab")) as GameObject;
			bowl.name = "Bowl" + (i + 1);
			bowl.tag = "FW_Counting_BowlNotOccupied";
			bowl.transform.position = new Vector3((i - (count - 1) / 2.0f) * BOWL_SPACING, BOWL_Y, bowl.transform.position.z);
			allBowlsList.Add(bowl);
		}
	}
	
	// the number of the bowl the fish is over, 0 when none
	public int getSelectedSeatNumber(GameObject fish)
	{
		for(int i = 0; i < allBowlsList.Count; i++)
		{
			GameObject bowl = allBowlsList[i] as GameObject;
			Bounds bounds = bowl.collider.bounds;
			if(Mathf.Abs(fish.transform.position.x - bounds.center.x) < bounds.extents.x && Mathf.Abs(fish.transform.position.y - bounds.center.y) < bounds.extents.y)
			{
				return i + 1;
			}
		}
		return 0;
	}
	
	public GameObject getCorrectSeatObjForFish(int number)
	{
		return allBowlsList[number - 1] as GameObject;
	}
	
	public void destroyBowls()
	{
		for(int i = 0; i < allBowlsList.Count; i++)
		{
			Destroy(allBowlsList[i] as GameObject);
		}
		allBowlsList.Clear();
	}
	
	public void destroyCrab()
	{
		Destroy(crabChef);
	}
}
