// Bee World's Pollen Distribution (PD_Scene): the game layer, its background sprites, the sound managers on the camera,
// and the prefabs the game instantiates from PollenDistribution/Prefabs/.
using UnityEngine;

public static partial class Scenes
{
	// The game lays itself out in screen points around the centre (bees at y -220, clumps up to y 250): a camera of size 384.
	static void BeeWorldPollen()
	{
		string prefabs = PD_Constants.PD_PREFAB;
		GameObject pollen = Host.Prefab(prefabs + "PollenTemp");
		PollenQuad(pollen);
		pollen.AddComponent<PD_Pollen>();

		GameObject plateTemp = Host.Prefab(prefabs + "PlateTemp");
		PD_Plate plate = plateTemp.AddComponent<PD_Plate>();
		plate.sprite_plateBack = PollenSprite("plate_back", plateTemp.transform, Vector3.zero);
		plate.sprite_plateFront = PollenSprite("plate_front", plateTemp.transform, new Vector3(0f, 0f, -5f));

		GameObject trayObject = Host.Prefab(prefabs + "Tray");
		trayObject.AddComponent<BoxCollider>().size = new Vector3(260f, 120f, 1f);
		PD_Tray tray = trayObject.AddComponent<PD_Tray>();
		tray.sprite_trayBack = PollenSprite("tray_back", trayObject.transform, Vector3.zero);
		tray.sprite_trayFront = PollenSprite("tray_front", trayObject.transform, new Vector3(0f, 0f, -5f));

		GameObject basketObject = Host.Prefab(prefabs + "Prefab_PD_Basket");
		basketObject.AddComponent<BoxCollider>().size = new Vector3(140f, 110f, 1f);
		PD_Basket basket = basketObject.AddComponent<PD_Basket>();
		basket.sprite_basketShadow = PollenSprite("basket_shadow", basketObject.transform, new Vector3(0f, -40f, 2f));
		basket.sprite_basketBack = PollenSprite("basket_back", basketObject.transform, Vector3.zero);
		basket.sprite_basketFront = PollenSprite("basket_front", basketObject.transform, new Vector3(0f, 0f, -5f));
		basket.sprite_basketHint = PollenSprite("basket_hint", basketObject.transform, new Vector3(0f, 90f, -5f));
		basket.sprite_basketHint.gameObject.SetActive(false);

		PollenHint(prefabs + "PD_Hint_Bee", 1);
		PollenHint(prefabs + "PD_Hint_Factors", 2);
		PollenHint(prefabs + "PD_Hint_Division", 3);
		PollenHint(prefabs + "PD_Hint_Transition", 2);

		GameObject camera = BeeWorldCamera(384f);
		camera.AddComponent<BELLERO_SoundManager>();
		camera.AddComponent<PD_SoundManager>();
		GameObject layer = new GameObject("PD_GameLayer");
		PD_GameLayer game = layer.AddComponent<PD_GameLayer>();
		game.background = new GameObject("Background").AddComponent<PD_BgLayer>();
		game.background.sprite_background = PollenSprite("sprite_background", game.background.transform, new Vector3(0f, 0f, 100f));
		game.sprite_fg = PollenSprite("sprite_fg", null, new Vector3(0f, 0f, -500f));
		game.sprite_leaf = PollenSprite("sprite_leaf", null, new Vector3(26f, -330f, -300f));
	}

	// A hint bubble: the bubble, its number sprites, a symbol and the cross (shown on a wrong answer).
	static void PollenHint(string path, int values)
	{
		GameObject go = Host.Prefab(path);
		PD_Hint hint = go.AddComponent<PD_Hint>();
		hint.sprite_bubble = PollenSprite("bubble", go.transform, Vector3.zero);
		hint.sprite_value1 = PollenSprite("value1", go.transform, new Vector3(-30f, 0f, -5f));
		if (values > 1)
			hint.sprite_value2 = PollenSprite("value2", go.transform, new Vector3(30f, 0f, -5f));
		if (values > 2)
			hint.sprite_value3 = PollenSprite("value3", go.transform, new Vector3(90f, 0f, -5f));
		hint.sprite_symbol = PollenSprite("symbol", go.transform, new Vector3(0f, 0f, -5f));
		hint.sprite_cross = PollenSprite("cross", go.transform, new Vector3(0f, 0f, -8f));
		hint.sprite_cross.gameObject.SetActive(false);
	}

	// A sprite of the atlas: a quad mesh the code sizes from its frame, with an RU_Sprite.
	static RU_Sprite PollenSprite(string name, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		PollenQuad(go);
		return go.AddComponent<RU_Sprite>();
	}

	static void PollenQuad(GameObject go)
	{
		Mesh quad = new Mesh();
		quad.vertices = new Vector3[4];
		quad.uv = new Vector2[4];
		go.AddComponent<MeshFilter>().sharedMesh = quad;
		go.AddComponent<MeshRenderer>();
	}
}
