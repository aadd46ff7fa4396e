// Bee World Picnic (BW_Picnic): the table (PicnicGameManager), three food trays above three plates, two sauce trays,
// a jug and a glass, the napkin and the two walls; the prefabs the game instantiates (food, question bubble, text,
// fish, samosa sauce tray, number dialler). World units are pixels / 40 (the code clamps drags at +-14.3 x +-8.85):
// a camera of size 9.6. Each tray and plate sits in a holder of its own name (Tray1.., Plate1..) so actions can name it.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void BeeWorldPicnic()
	{
		string prefabs = PicnicConstants.prefabPath;
		GameObject food = Host.Prefab(prefabs + "foodLAyer", "foodLAyer");
		food.AddComponent<SpriteRenderer>();
		food.AddComponent<BoxCollider2D>().isTrigger = true;
		food.AddComponent<Rigidbody2D>().isKinematic = true;
		food.AddComponent<FoodLayer>().sauceSplatters = new List<GameObject>();
		Host.Prefab(prefabs + "BubbleReferrent", "BubbleReferrent").AddComponent<BubbleReferrant>();
		GameObject text = Host.Prefab(prefabs + "Text", "Text");
		text.AddComponent<MeshRenderer>();
		text.AddComponent<TextMesh>();
		GameObject fish = Host.Prefab(prefabs + "fish", "fish");
		fish.AddComponent<MeshRenderer>();
		fish.AddComponent<Animator>();
		fish.AddComponent<FishScript>();
		GameObject samosa = Host.Prefab(prefabs + "SamosaSauceTray", "SamosaSauceTray");
		PicnicSauceTray(samosa);
		samosa.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1f);

		// The dialler: digits 1-9 in a keypad, one collider over them all (the tapped digit is the nearest one).
		GameObject dialler = Host.Prefab(prefabs + "NumberDialler", "NumberDialler");
		for (int digit = 1; digit <= 9; digit++) {
			GameObject key = new GameObject(digit.ToString());
			key.transform.parent = dialler.transform;
			key.transform.localPosition = new Vector3(((digit - 1) % 3 - 1) * 1.2f, (1 - (digit - 1) / 3) * 1.2f, 0f);
			key.AddComponent<MeshRenderer>();
			key.AddComponent<TextMesh>().text = digit.ToString();
		}
		dialler.AddComponent<BoxCollider>().size = new Vector3(3.6f, 3.6f, 1f);
		dialler.AddComponent<NumberDiallerScript>();

		GameObject camera = BeeWorldCamera(9.6f);
		camera.AddComponent<PicnicSoundManager>();

		for (int i = 0; i < 3; i++) {
			GameObject trayHolder = new GameObject("Tray" + (i + 1));
			trayHolder.transform.position = new Vector3(-8f + 8f * i, 2.8f, 0f);
			GameObject tray = PicnicPart("tray", trayHolder.transform, Vector3.zero, new Vector2(5f, 2.5f));
			tray.AddComponent<TrayLayerScript>().trayIndexNumber = i;

			GameObject plateHolder = new GameObject("Plate" + (i + 1));
			plateHolder.transform.position = new Vector3(-8f + 8f * i, -3f, 0f);
			GameObject plate = PicnicPart("Plate", plateHolder.transform, Vector3.zero, new Vector2(5f, 3.5f));
			plate.GetComponent<BoxCollider2D>().isTrigger = true;
			plate.AddComponent<Rigidbody2D>().gravityScale = 0f;
			plate.AddComponent<MovementScript>();
			plate.AddComponent<PlateLayerScript>().plateIndexNumber = i;
		}

		GameObject salsa = PicnicPart("sauceTray", null, new Vector3(-12f, -0.5f, 0f), new Vector2(2f, 1.5f));
		PicnicSauceTray(salsa).sauceType = 1;
		salsa.AddComponent<MovementScript>();
		GameObject soy = PicnicPart("sauceTray", null, new Vector3(-4f, 0.5f, 0f), new Vector2(2f, 1.5f));
		PicnicSauceTray(soy).sauceType = 6;
		soy.AddComponent<MovementScript>();

		GameObject jug = PicnicPart("jug", null, new Vector3(11.5f, 1f, 0f), new Vector2(2f, 3f));
		jug.AddComponent<Rigidbody2D>().gravityScale = 0f;
		jug.AddComponent<Animator>();
		JugLayerScript jugScript = jug.AddComponent<JugLayerScript>();
		jugScript.waterFlowObject = PicnicPart("waterFlow", jug.transform, Vector3.zero, Vector2.zero);
		jugScript.contentLayer = PicnicPart("content", jug.transform, Vector3.zero, Vector2.zero);
		GameObject ripple = PicnicPart("ripple", jugScript.contentLayer.transform, Vector3.zero, Vector2.zero);
		ripple.AddComponent<RippleScript>().maximumScale = 1.5f;

		GameObject glass = PicnicPart("glass", null, new Vector3(11.5f, -3f, 0f), new Vector2(1.2f, 1.6f));
		glass.AddComponent<Rigidbody2D>().gravityScale = 0f;
		glass.AddComponent<MovementScript>();
		PicnicPart("water", glass.transform, new Vector3(0f, 1f, -1f), Vector2.zero).tag = "Finish";
		glass.AddComponent<GlassLayerScript>();

		GameObject napkin = PicnicPart("napkinLayer", null, new Vector3(-11.5f, -7.5f, 0f), new Vector2(2f, 2f));
		napkin.AddComponent<Rigidbody2D>().gravityScale = 0f;
		PicnicPart("napkinFront", napkin.transform, Vector3.zero, Vector2.zero);
		PicnicPart("napkinBack", napkin.transform, Vector3.zero, Vector2.zero);
		napkin.AddComponent<NapkinLayerScript>();

		new GameObject("leftWall").AddComponent<BoxCollider2D>();
		new GameObject("rightWall").AddComponent<BoxCollider2D>();
		GameObject table = new GameObject("table");
		table.AddComponent<PicnicGameManager>().sauceTrays = new List<SauceTrayScript>();
	}

	// A picnic object with its art (a sprite) and a 2D box of that size (none when the size is zero).
	static GameObject PicnicPart(string name, Transform parent, Vector3 position, Vector2 size)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = position;
		go.AddComponent<SpriteRenderer>();
		if (size != Vector2.zero)
			go.AddComponent<BoxCollider2D>().size = size;
		return go;
	}

	// A sauce tray: the sauce in a child sprite, a resting body.
	static SauceTrayScript PicnicSauceTray(GameObject tray)
	{
		if (tray.GetComponent<BoxCollider2D>() == null)
			tray.AddComponent<BoxCollider2D>().size = new Vector2(2f, 1.5f);
		tray.AddComponent<Rigidbody2D>().gravityScale = 0f;
		SauceTrayScript script = tray.AddComponent<SauceTrayScript>();
		script.sauceLiquid = PicnicPart("sauceLiquid", tray.transform, Vector3.zero, Vector2.zero);
		return script;
	}
}
