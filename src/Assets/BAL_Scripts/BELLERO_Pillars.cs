/*
 * Keeps a pillar bobbing with iTween while remembering its rest position, and applies lock state,
 * opacity, collider and crack changes to its child stones. Start records the rest position, uses
 * the object name as the pillar number and starts the bob. moveUpPillars and moveDownPillars
 * schedule each other through onComplete, passing the pillar as the parameter.
 */
using UnityEngine;

public class BELLERO_Pillars : MonoBehaviour {
	public bool jumpPerformed = false;
	public bool isLocked = false;
	public Vector3 myPillarPosition;
	public bool isDragging = false;
	private float randomTime;
	public int mySlotNumber = 0;
	public string myPillarNumber;
	

	void Start ()
	{
		randomTime = Random.Range(2f,6f);
		myPillarPosition = transform.position;
		myPillarNumber = gameObject.name;
		setIsLocked(false);
		startFloatingPillar();
	}
	
	public void setPillarPosition()
	{
		transform.position = myPillarPosition;
	}
	
	void Update()
	{
		// After stopFloatingPillar, or whenever no tween runs, the pillar is held at
		// myPillarPosition unless it is being dragged.
		if(!isDragging && iTween.Count(gameObject) == 0)
		{
			setPillarPosition();
		}
	}
	
	void moveUpPillars(Object obj)
	{
		GameObject myPillar = (GameObject) obj;
		Vector3 pos = myPillar.transform.position;
		// The pillar named 1 moves 10 units and picks a new 1 to 3 s duration on every leg. Other
		// pillars move 25 units with the 2 to 6 s duration chosen at Start.
		if(myPillar.name == "1")
		{
			pos.y += 10;
			randomTime = Random.Range(1f,3f);
		}
		else
		{
			pos.y += 25;	
		}
				
		iTween.MoveTo(myPillar,iTween.Hash("position",pos,"time",randomTime, "onComplete", "moveDownPillars", "oncompletetarget", gameObject, "oncompleteparams", myPillar, "easetype", iTween.EaseType.linear ));
	} 
	
	void moveDownPillars(Object obj)
	{
		GameObject myPillar = (GameObject) obj;
		Vector3 pos = myPillar.transform.position;
		if(myPillar.name == "1")
		{
			pos.y -= 10;
			randomTime = Random.Range(1f,3f);
		}
		else
		{
			pos.y -= 25;
		}
		iTween.MoveTo(myPillar,iTween.Hash("position",pos,"time",randomTime, "onComplete", "moveUpPillars", "oncompletetarget", gameObject, "oncompleteparams", myPillar, "easetype", iTween.EaseType.linear ));
	}

	public void startFloatingPillar()
	{
		setPillarPosition();
		// The bob starts with a downward leg from rest, so it spans from rest to 25 units below
		// (10 for pillar 1).
		moveDownPillars(gameObject);
	}
	
	public void stopFloatingPillar()
	{
		iTween.Stop(gameObject);
	}
	

	public bool checkIfPillarLocked()
	{
		return isLocked;
	}
	
	public void setIsLocked(bool status)
	{
		isLocked = status;
	}
	
	
	
	public void setFullOpacityOfStone()
	{	if(isLocked)
		{
			BELLERO_StoneController[] stoneControllerText = gameObject.GetComponentsInChildren<BELLERO_StoneController>();
			foreach(BELLERO_StoneController stoneCtrlr in stoneControllerText)
			{
				stoneCtrlr.setTextureWithHighOpacity();	
			}
		}
	}
	
	public void setLowOpacityOfStone()
	{
		BELLERO_StoneController[] stoneControllerText = gameObject.GetComponentsInChildren<BELLERO_StoneController>();
		foreach(BELLERO_StoneController stoneCtrlr in stoneControllerText)
		{
			stoneCtrlr.setTextureWithLowOpacity(0.75f);	
		}		
	}
	
	public void onSelectionSetLowOpacity()
	{
		BELLERO_StoneController[] stoneControllerText = gameObject.GetComponentsInChildren<BELLERO_StoneController>();
		foreach(BELLERO_StoneController stoneCtrlr in stoneControllerText)
		{
			stoneCtrlr.setTextureWithLowOpacity(0.5f);
		}		
	}
	
	//disable colliders
	public void disableBoxColliders()
	{
		BELLERO_StoneController[] stoneControllerText = gameObject.GetComponentsInChildren<BELLERO_StoneController>();
		foreach(BELLERO_StoneController stoneCtrlr in stoneControllerText)
		{
			stoneCtrlr.gameObject.collider.enabled = false;
		}

	}
	
	public bool crackAllStones()
	{
		// Returns true after asking every child stone to crack.
		BELLERO_StoneController[] stoneControllerText = gameObject.GetComponentsInChildren<BELLERO_StoneController>();
		foreach(BELLERO_StoneController stoneCtrlr in stoneControllerText)
		{
			stoneCtrlr.setCrackOnStones();
		}
		
		return true;
	}
}
