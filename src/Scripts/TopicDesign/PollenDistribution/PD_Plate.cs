/*
 * Represents a plate that holds pollen clumps. A plate is built either in code or from a prefab
 * with its back and front sprites fully transparent and a box collider for picking, then revealed
 * with FadeIn. AddClump and PopClump keep clumpsInPlate as a stack and pollenCount as a running
 * total, laying each added pollen into one of nine fixed slots. Both rely on Start having created
 * positionsArray and clumpsInPlate.
 */
using UnityEngine;
using System.Collections;
using System;

public class PD_Plate : RU_Sprite {
	private const int Z_POS_CLUMP = -3;
	private const int Z_POS_POLLEN = 0;
	
	private ArrayList positionsArray;
	
	private float animTime = 0.3f;
	
	public RU_Sprite sprite_plateFront;
	public RU_Sprite sprite_plateBack;
	public ArrayList clumpsInPlate;
	public PD_Bee bee;
	public int pollenCount;
	
	/// <summary>
	/// Nine local slots in three rows, four at y 0, three at y 18 and two at y 40.
	/// </summary>
	void SetupPositionsArray() {
		positionsArray = new ArrayList(9);
		positionsArray.Add(new Vector3(-44, 0, 0));
		positionsArray.Add(new Vector3(-22, 0, 0));
		positionsArray.Add(new Vector3(0, 0, 0));
		positionsArray.Add(new Vector3(22, 0, 0));
		positionsArray.Add(new Vector3(-34, 18, 0));
		positionsArray.Add(new Vector3(-4, 18, 0));
		positionsArray.Add(new Vector3(26, 18, 0));
		positionsArray.Add(new Vector3(-16, 40, 0));
		positionsArray.Add(new Vector3(12, 40, 0));
	}

	// Use this for initialization
	void Start () {
		SetupPositionsArray();
		clumpsInPlate = new ArrayList();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public static PD_Plate CreatePlate(string name) {
		GameObject go = new GameObject(name);
		PD_Plate ret = go.AddComponent<PD_Plate>();
		// The multiples frames are the default look; UpdateTextureForSkill swaps them for other
		// skills.
		ret.sprite_plateBack = RU_Sprite.CreateSpriteWithFrameName("plate_back", "pd_plate_back_multiples.png", "PollenDistribution/Sprites/PD_SS_Assets", true);
		ret.sprite_plateBack.transform.parent = ret.transform;
		ret.sprite_plateBack.transform.localPosition = new Vector3(0, 0, 0);
		Cocos2DExtensions.SetOpacity(ret.sprite_plateBack.gameObject, 0);
	    ret.sprite_plateFront = RU_Sprite.CreateSpriteWithFrameName("plate_front", "pd_plate_front_multiples.png", "PollenDistribution/Sprites/PD_SS_Assets", true);
	    ret.sprite_plateFront.transform.parent = ret.transform;
	    // The front sits at z -5, in front of the back sprite at z 0, with clumps between them at
	    // z -3.
	    ret.sprite_plateFront.transform.localPosition = new Vector3(0, 0, -5);
		Cocos2DExtensions.SetOpacity(ret.sprite_plateFront.gameObject, 0);
		
		BoxCollider c = ret.gameObject.AddComponent<BoxCollider>();
		// The collider is 136 by 92 and raised 18 units so it also covers the stacked pollen rows.
		c.size = new Vector3(136, 92, 1);
		c.center = new Vector3(0, 18, 0);
		
		return ret;
	}
	
	public static PD_Plate CreatePlateWithPrefab(string name) {
		GameObject go = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("PollenDistribution/Prefabs/PlateTemp"));
		PD_Plate ret = go.GetComponent<PD_Plate>();
		Cocos2DExtensions.SetOpacity(ret.sprite_plateBack.gameObject, 0);
		Cocos2DExtensions.SetOpacity(ret.sprite_plateFront.gameObject, 0);
		BoxCollider c = ret.gameObject.AddComponent<BoxCollider>();
		c.size = new Vector3(136, 92, 1);
		c.center = new Vector3(0, 18, 0);
		return ret;
	}
	
	public void FadeIn() {
		iTween.FadeTo(sprite_plateBack.gameObject, 1, animTime);
		iTween.FadeTo(sprite_plateFront.gameObject, 1, animTime);
	}
	
	public void AddClump(PD_Clump clump) {
		if(clump != null) {
			clump.transform.parent = transform;
			clump.transform.localPosition = new Vector3(0, 0, Z_POS_CLUMP);
			foreach(PD_Pollen pollen in clump.pollens) {
				// Slots wrap: with pollenCount 10 the next pollen goes to slot 1, sharing a spot
				// already used.
				int index = pollenCount % 9;
				
				Vector3 v = (Vector3)positionsArray[index];
				// Zero time and delay makes the move effectively immediate, in the plate's local
				// space.
				iTween.MoveTo(pollen.gameObject, iTween.Hash("delay", 0f, "position",v, "islocal", true, "time", 0f));
				pollenCount++;
			}
			// The clump's collider is disabled so it cannot be picked while on the plate.
			clump.collider.enabled = false;
			clumpsInPlate.Add(clump);
		}
	}
	
	/// <summary>
	/// Returns the most recently added clump, or null when the plate is empty.
	/// </summary>
	public PD_Clump PopClump() {
		if(clumpsInPlate.Count > 0) {
			int index = clumpsInPlate.Count - 1;
			PD_Clump clump = (PD_Clump)clumpsInPlate[index];
			clumpsInPlate.RemoveAt(index);
			clump.RepositionPollens();
			clump.transform.parent = null;
			// Detached clumps are brought forward to z -380, near the hand's depth of -400.
			RU_Helper.UpdateLocalZ(clump.gameObject, -380);
			pollenCount -= clump.totalPollens;
			return clump;
		}
		return null;
	}
	
	public void UpdateTextureForSkill(string skillName) {
		// Multiples already uses the frames set at creation; other skills map to names such as
		// "pd_plate_back_division.png".
		if(skillName.Equals("multiples"))
			return;
		
		string backSpriteName,frontSpriteName;
		backSpriteName = "pd_plate_back_"+skillName + ".png";
		frontSpriteName = "pd_plate_front_"+skillName + ".png";
		sprite_plateBack.spriteFrameName = backSpriteName;
		sprite_plateFront.spriteFrameName = frontSpriteName;
	}

}
