/*
 * Collects pollen clumps the player drops in: each clump is reparented to the basket, its pollen
 * move onto nine fixed local slots, and pollenCount tracks how many are inside. PopClump returns
 * the most recently added clump and subtracts its pollen. IsBasketHasCorrectClumpsCount compares
 * that count with the limit set by ShowHint. Start must run before AddClump, since it creates the
 * slot and clump lists.
 */
using UnityEngine;
using System.Collections;

public class PD_Basket : RU_Sprite 
{
	public RU_Sprite sprite_basketFront;
	public RU_Sprite sprite_basketBack;    
	public RU_Sprite sprite_basketShadow;
	public RU_Sprite sprite_basketHint;
	
	public ArrayList clumpsInBasket;
	public int pollenCount;
	public int extraPollensLimit;
	
	ArrayList positionsArray;
	private const int Z_POS_CLUMP = -3;
	private const int Z_POS_POLLEN = 0;
	
	public PD_Basket()
	{
		
	}
	
	void SetupPositionsArray()
	{        
		// Slots form rows of 4, 3 and 2 going upward, all at the pollen depth.
		positionsArray = new ArrayList(9);
		
		positionsArray.Add(new Vector3(-44f, 0f, Z_POS_POLLEN)); //1 
		positionsArray.Add(new Vector3(-22f, 0f, Z_POS_POLLEN)); //2
		positionsArray.Add(new Vector3(0f, 0f, Z_POS_POLLEN));     //3
		positionsArray.Add(new Vector3(22f, 0f, Z_POS_POLLEN));    //4
		
		positionsArray.Add(new Vector3(-34f, 18f, Z_POS_POLLEN));    //5
		positionsArray.Add(new Vector3(-4f, 18f, Z_POS_POLLEN));    //6
		positionsArray.Add(new Vector3(26f, 18f, Z_POS_POLLEN));     //7
		
		positionsArray.Add(new Vector3(-16f, 40f, Z_POS_POLLEN));    //8
		positionsArray.Add(new Vector3(12f, 40f, Z_POS_POLLEN));     //9
	}
	
	
	// Use this for initialization
	void Start () 
	{
		SetupPositionsArray();
		clumpsInBasket = new ArrayList();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public static PD_Basket CreateBasketWithPrefab(string gameObjectName)
	{
		GameObject basketObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(PD_Constants.PD_PREFAB + "Prefab_PD_Basket")) as GameObject;
		PD_Basket basket = basketObject.GetComponent<PD_Basket>();
		return basket;
	}
	
	public void FadeIn()
	{
		
	}
	
	public void AddClump(PD_Clump clump)
	{
		//set parent so that these clumps could remain attached to basket even if basket is moved.
		//also this is required to drag the same clump out if it is already in basket
		if (clump != null)
		{            
			//update clump parent position
			clump.transform.parent = this.transform;      
			clump.transform.localPosition = new Vector3(0f, 0f, Z_POS_CLUMP);
			
			//update pollen parent and positions
			foreach (PD_Pollen pollen in clump.pollens)
			{	
				// Wraps after nine, so the tenth pollen reuses the first slot.
				int pCount = pollenCount % 9;
				Vector3 pollenPos = (Vector3)positionsArray[pCount];
				
				// Zero delay and zero time place the pollen without a visible tween.
				iTween.MoveTo(pollen.gameObject, iTween.Hash("delay", 0f, "position", pollenPos, "islocal", true, "time", 0f));
				++pollenCount;
			}

            //update collider
            clump.collider.enabled = false;                        
			
			clumpsInBasket.Add(clump);
		}
	}
	
	public PD_Clump PopClump()
	{		
		if (clumpsInBasket.Count > 0)
		{	
			int index = clumpsInBasket.Count - 1;
			PD_Clump clump = (PD_Clump)clumpsInBasket[index];
			clumpsInBasket.RemoveAt(index);
			clump.RepositionPollens();
			//update parent           
			clump.transform.parent = null;
			RU_Helper.UpdateLocalZ(clump.gameObject, PD_Constants.POS_Z_POLLENS);
			// Subtracts clump.totalPollens, which needs to equal the number of pollen AddClump
			// counted for this clump.
			pollenCount = pollenCount - clump.totalPollens;
			return clump;
		}
		else
			return null;
	}
	
	public void ShowHint(int number)
	{
		// Only 1 to 4 show a hint; other values leave extraPollensLimit and the sprite as they
		// were. Example: 3 selects the frame "3a.png".
		if (number > 0 && number <= 4)
		{
			sprite_basketHint.gameObject.SetActive(true);
			extraPollensLimit = number;
			
			string hintAssetName = extraPollensLimit.ToString() + @"a.png";
			sprite_basketHint.gameObject.SetSpriteFrameWithName(hintAssetName, true);
			sprite_basketHint.spriteFrameName = hintAssetName;
		}
	}
	
	/// <summary>
	/// Compares pollen, not clumps, with extraPollensLimit.
	/// </summary>
	public bool IsBasketHasCorrectClumpsCount()
	{
		if (pollenCount == extraPollensLimit)
			return true;
		return false;
	}
}
