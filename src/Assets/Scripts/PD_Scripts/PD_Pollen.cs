/*
 * Pollen sprite of one of two types, whose numeric value picks the frame, so type A (2) shows
 * "pd_pollen_02.png". It can be built directly as a sprite, or cloned from a prefab with the frame
 * applied later in Start.
 */
using UnityEngine;

public class PD_Pollen : RU_Sprite
{
	public enum PollenType
	{
		PollenTypeB=1,
		PollenTypeA=2
	}

	public PD_Pollen ()
	{
	}

	void Start ()
	{
		// The frame is applied here, after instantiation, only for pollens marked by
		// CreatePollenFromPrefab.
		if (spriteFrameName != null && setFrameOnRunTime) {
			gameObject.SetSpriteFrameWithName (spriteFrameName, true);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public static PD_Pollen CreatePollen (PD_Pollen.PollenType type)
	{
		GameObject pollenObject = null;
		int intValue = (int)type;
		pollenObject = pollenObject.CreateSpriteWithFrameName ("Pollen",
		                                                "pd_pollen_0"+intValue.ToString()+".png",
		                                                "PollenDistribution/Sprites/PD_SS_Assets",
		                                                true,
		                                                false);

		// Unlit transparent shader with an opaque white tint, so the frame shows its own colours.
		pollenObject.SetShader ("Transparent/Unlit");
		pollenObject.renderer.material.color = new Color (1, 1, 1, 1);

		PD_Pollen pollen = pollenObject.AddComponent<PD_Pollen> ();
		return pollen;
	}

	public static PD_Pollen CreatePollenFromPrefab(PD_Pollen.PollenType type)
	{
		// The asset returned by the loader is cloned; the prefab must carry a PD_Pollen component,
		// or GetComponent returns null.
		GameObject pollenObject = GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("PollenDistribution/Prefabs/PollenTemp")) as GameObject;
		PD_Pollen pollen = pollenObject.GetComponent<PD_Pollen>();
		int intValue = (int)type;
		pollen.spriteFrameName = "pd_pollen_0"+intValue.ToString()+".png";
		pollen.setFrameOnRunTime = true;
		return pollen;
	}
}
