/*
 * Lays out pollen clumps on a tray: each pollen of an added clump goes to one of 30 fixed local
 * slot positions, and clumps come back out newest first. AddClump parents a clump and advances
 * pollenCount once per pollen to pick the slots. PopClump detaches the newest clump and lowers the
 * count. Start builds the slot table and the clump list, so both calls need Start to have run.
 */
using UnityEngine;
using System.Collections;

public class PD_Tray : RU_Sprite
{
	
	private const int Z_POS_CLUMP = -3;
	private const int Z_POS_POLLEN = 0;
	
	ArrayList positionsArray;
	
	public RU_Sprite sprite_trayFront;
	
	public RU_Sprite sprite_trayBack;
	
	public ArrayList clumpsInTray;
	
	public int pollenCount;
	
	private float animTime = 0.3f;
	
	private void SetupPositionsArray()
	{
		positionsArray = new ArrayList(9);
		
		positionsArray.Add (new Vector3(-114, -2, 0));
		positionsArray.Add (new Vector3(-82, -8, 0));
		positionsArray.Add (new Vector3(-44, -8, 0));
		positionsArray.Add (new Vector3(-2, -6, 0));
		positionsArray.Add (new Vector3(38, -2, 0));
		positionsArray.Add (new Vector3(75, 6, 0));
		positionsArray.Add (new Vector3(107, 20, 0));
		
		positionsArray.Add (new Vector3(-116, 34, 0));
		positionsArray.Add (new Vector3(-89, 25, 0));
		positionsArray.Add (new Vector3(-52, 24, 0));
		positionsArray.Add (new Vector3(-17, 24, 0));
		positionsArray.Add (new Vector3(20, 23, 0));
		positionsArray.Add (new Vector3(58, 26, 0));
		positionsArray.Add (new Vector3(85, 46, 0));
		
		positionsArray.Add (new Vector3(-104, 64, 0));
		positionsArray.Add (new Vector3(-77, 56, 0));
		positionsArray.Add (new Vector3(-42, 57, 0));
		positionsArray.Add (new Vector3(-3, 56, 0));
		positionsArray.Add (new Vector3(36, 55, 0));
		positionsArray.Add (new Vector3(69, 73, 0));
		
		positionsArray.Add (new Vector3(-92, 90, 0));
		positionsArray.Add (new Vector3(-62, 80, 0));
		positionsArray.Add (new Vector3(-21, 80, 0));
		positionsArray.Add (new Vector3(17, 82, 0));
		positionsArray.Add (new Vector3(50, 94, 0));
		
		positionsArray.Add (new Vector3(-74, 120, 0));
		positionsArray.Add (new Vector3(-44, 106, 0));
		positionsArray.Add (new Vector3(-2, 108, 0));
		positionsArray.Add (new Vector3(30, 120, 0));
		
		positionsArray.Add (new Vector3(-24, 136, 0));
	}
	
	// Use this for initialization
	void Start ()
	{
		SetupPositionsArray();
		clumpsInTray = new ArrayList();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// The sprite fields stay unassigned here, so FadeIn on a tray made this way throws.
	/// </summary>
	public static PD_Tray CreateTray(string name)
	{
		PD_Tray tray = new GameObject(name).AddComponent<PD_Tray>();
		return tray;
	}
	
	/// <summary>
	/// Both prefab sprites start transparent so that FadeIn can raise them over 0.3 seconds.
	/// </summary>
	public static PD_Tray CreateTrayWithPrefab(string name)
	{
		GameObject trayObject = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource ("PollenDistribution/Prefabs/Tray")) as GameObject;
		PD_Tray tray = trayObject.GetComponent<PD_Tray>();
		
		tray.sprite_trayBack.gameObject.SetOpacity (0);
		tray.sprite_trayFront.gameObject.SetOpacity (0);
		
		return tray;
	}
	
	public void FadeIn()
	{
		iTween.FadeTo(sprite_trayBack.gameObject, 1, animTime);
		iTween.FadeTo(sprite_trayFront.gameObject, 1, animTime);
	}
	
	/// <summary>
	/// Each pollen snaps (time 0) to slot pollenCount % 30 in local space. With pollenCount 28 and
	/// a three-pollen clump, the slots are 28, 29 and 0, and the count ends at 31. A null clump is
	/// ignored.
	/// </summary>
	public void AddClump(PD_Clump clump)
	{
		if(clump != null)
		{
			clump.transform.parent = transform;
			clump.transform.localPosition = new Vector3(0, 0, Z_POS_CLUMP);
			foreach(PD_Pollen p in clump.pollens)
			{
				int temp = pollenCount%30;
				Vector3 trayPollenPosition = (Vector3)positionsArray[temp];
				iTween.MoveTo(p.gameObject, iTween.Hash("delay", 0.0f, "position", trayPollenPosition, "islocal", true, "time", 0.0f));
				pollenCount++;
			}
			clump.collider.enabled = false;
			clumpsInTray.Add(clump);
		}
	}
	
	/// <summary>
	/// Returns null when the tray is empty. Otherwise the newest clump is unparented, set to local
	/// z -380, and its totalPollens are taken off pollenCount.
	/// </summary>
	public PD_Clump PopClump()
	{
		if(clumpsInTray.Count>0)
		{
			int randomClumpIndex = clumpsInTray.Count-1;
			
			PD_Clump clump = (PD_Clump)clumpsInTray[randomClumpIndex];
			clumpsInTray.RemoveAt(randomClumpIndex);
			clump.RepositionPollens();
			clump.transform.parent = null;
			
			clump.gameObject.UpdateLocalZ(-380);
			pollenCount = pollenCount - clump.totalPollens;
			return clump;
		}
		return null;
	}
	
	/// <summary>
	/// Fades out over 0.3 seconds, then fades back in after a 0.3-second delay. The oncomplete
	/// callback calls this method again by name, so the blink loops until StopBlinkAnimation.
	/// </summary>
	public void StartBlinkAnimation()
	{
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0f, "time", 0.3f));
		iTween.FadeTo(this.gameObject, iTween.Hash("delay", 0.3f, "alpha", 1f, "time", 0.3f, "oncomplete", "StartBlinkAnimation"));
	}
	
	/// <summary>
	/// iTween.Stop ends every tween on this object, including the pending oncomplete, and then
	/// alpha returns to 1 over 0.1 seconds.
	/// </summary>
	public void StopBlinkAnimation()
	{
		iTween.Stop (this.gameObject);
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1f, "time", 0.1f));
	}
}
