using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShapeWorldTests
{
	static void NoExceptions()
	{
		// Any host output line starting with "exception:" fails the test, even when every other
		// assertion passed.
		Assert.DoesNotContain(Host.Output, l => l.StartsWith("exception:"));
	}

	// Level 0 (Boat, seed 7: the House scenery): the hull dropped away from its place returns to the tray; both pieces
	// dropped on their places snap, the star flies, the level is saved and level 1 (House, a sheet of its own) follows.
	[Fact]
	public void ShapeBuildingPiecesSnapOnTheirPlacesThenTheNextLevel()
	{
		Play.Start("SHW_Scene");
		// The seed is set before the scene is loaded again so that the reload draws the scenery
		// from it. The first load, by Play.Start, came before the seed.
		UnityEngine.Random.seed = 7;
		Host.LoadScene("SHW_Scene");
		Play.Do("wait 3", "drag rectangle01(Clone) 200 100");
		Assert.NotNull(Play.Find("HouseMainPrefab(Clone)"));
		// Dropped away from its place, the hull goes back to its tray at x 50 and plays no placed
		// sound.
		Assert.Equal(50f, Play.Find("rectangle01(Clone)").transform.position.x, 1);
		Assert.DoesNotContain("sound: ShapeWorld_Tangram_shapePlaced", Host.Output);

		// These offsets put each piece on its place. Six seconds covers the star, the save and the
		// start of the next level.
		Play.Do("drag triangle01(Clone) 0 86", "drag rectangle01(Clone) 0 -24", "wait 6");

		// Exactly two placed sounds: one for each piece, and none for the earlier drop away from
		// its place.
		Assert.Equal(2, Host.Output.Count(l => l == "sound: ShapeWorld_Tangram_shapePlaced"));
		Assert.Contains("sound: ShapeWorld_Tangram_levelComplete", Host.Output);
		Assert.Equal(1, AGGameState.getStarCount());
		// The level index is saved as 1, so a reload resumes on the House level.
		Assert.Equal(1, PlayerPrefs.GetInt("ShapeBuildingIndex"));
		Assert.Contains("sound: SHW_house", Host.Output);
		Assert.NotNull(Play.Find("square01(Clone)"));
		NoExceptions();
	}

	// Scenery of frames and sheets of its own gets its sprite whatever came before: the snow tree after the green tree
	// (seed 5), the flying rocket over the Rocket level (seed 8).
	[Fact]
	public void ShapeBuildingSceneryGetsItsSpriteWhateverCameBefore()
	{
		Play.Start("SHW_Scene");
		UnityEngine.Random.seed = 5;
		Host.LoadScene("SHW_Scene");
		Play.Do("wait 3", "drag triangle01(Clone) 0 86", "drag rectangle01(Clone) 0 -24", "wait 6");
		Vector3[] sprite = Play.Find("SnowTree").GetComponent<MeshFilter>().sharedMesh.vertices;
		// The sprite's width, 193 (vertex 1 minus vertex 0 on x), shows the snow tree got its own
		// sheet's sprite rather than the green tree's.
		Assert.Equal(193f, sprite[1].x - sprite[0].x);

		// Setting the index before the reload starts the game on level 3, the Rocket level.
		PlayerPrefs.SetInt("ShapeBuildingIndex", 3);
		UnityEngine.Random.seed = 8;
		Host.LoadScene("SHW_Scene");
		Play.Do("wait 17");
		sprite = Play.Find("rocket").GetComponent<MeshFilter>().sharedMesh.vertices;
		Assert.Equal(80f, sprite[1].x - sprite[0].x);
		NoExceptions();
	}

	// The menu button reopens the game with the shapes menu: a shape past the child's level is locked, a played one loads.
	[Fact]
	public void ShapeBuildingMenuOpensPlayedShapesOnly()
	{
		// A fresh child has played only shape 0, so tapping entry 1 loads nothing.
		Play.Scene("SHW_Scene", "wait 2", "tap ShapeMenuButton", "wait 2", "tap 1", "wait 1");
		Assert.Null(Play.Find("triangle01(Clone)"));

		Play.Do("tap 0", "wait 3");

		Assert.Contains("sound: SHW_boat", Host.Output);
		Assert.NotNull(Play.Find("triangle01(Clone)"));
		// The from-menu flag is cleared once the chosen shape has loaded.
		Assert.Equal(0, PlayerPrefs.GetInt("ShapeBuildingFromMenu"));
		NoExceptions();
	}

	/// <summary>
	/// Each part of the Circle has its own material and texture, so paint on one part can't show on
	/// the other.
	/// </summary>
	static Color Pixel(int part, int x, int y)
	{
		return ((Texture2D)Play.Find("Circle").renderer.materials[part].mainTexture).GetPixel(x, y);
	}

	// Level 1 (Circle, two parts side by side): the red brush stroke that starts on part 0 paints it, and stops where it leaves
	// the part (nothing on part 1); the blue bucket fills part 0; the camera saves the picture and its result, and the Square follows;
	// Sense of Space then starts on its own level.
	[Fact]
	public void DrawingShapesBrushStaysInItsPartBucketFillsThenTheNextShape()
	{
		Play.Scene("SHW_DrawingShapes", "wait 3", "tap UI_Brush", "tap Red", "drag 0 250 0");
		Assert.Contains("sound: word_Red", Host.Output);
		// Pixel 281,141 lies on the stroke. Pixel 356,141 on part 0 lies past where the stroke
		// left the part, and 381,141 is on part 1; neither was painted.
		Assert.True(Pixel(0, 281, 141).r > 0.8f && Pixel(0, 281, 141).b < 0.1f);
		Assert.NotEqual(Pixel(0, 281, 141), Pixel(0, 356, 141));
		Assert.NotEqual(Pixel(0, 281, 141), Pixel(1, 381, 141));

		Play.Do("tap Blue", "tap UI_Bucket", "tap 0");
		// The bucket reaches 400,50, a point away from the stroke, so the whole of part 0 is
		// filled.
		Assert.True(Pixel(0, 400, 50).b > 0.6f && Pixel(0, 400, 50).r < 0.2f);

		Play.Do("tap UI_Camera", "wait 8");
		Assert.Contains("gallery: saved DrawingShapes_Screenshot_1.png (Circle)", Host.Output);
		// Finishing level 1 saves level 2 as the current one.
		Assert.Equal(2, PlayerPrefs.GetInt("DS_currentLevel"));
		// 23 is the category used here and in the TeacherTabFrequency_23 key below.
		Assert.Equal(1, ((Hashtable)new CoreDataManager(23).getResultDict()["Circle"])["attempted"]);
		Assert.Contains("sound: SHW_word_Square", Host.Output);

		// Sense of Space keeps its own level: it starts on level 1
		Host.LoadScene("SOA_Scene");
		Play.Do("wait 1");
		// DS_currentLevel is now 2, yet Sense of Space still logs level 1: the two games keep
		// separate levels.
		Assert.Contains("SOA_Level: 1", Host.Output);
		NoExceptions();
	}

	// With the teacher's count of pictures reached, the camera hands over to the next game of the loop.
	[Fact]
	public void DrawingShapesTeacherCountReachedLoadsNextGame()
	{
		Play.Start("SHW_DrawingShapes");
		// A count of 1 means the first saved picture already reaches it.
		PlayerPrefs.SetInt("TeacherTabFrequency_23", 1);
		Play.Do("wait 3", "tap UI_Camera", "wait 8");
		Assert.Contains("gallery: saved DrawingShapes_Screenshot_1.png (Circle)", Host.Output);
		Assert.Contains("scene: LoadingScreen", Host.Output);
		// No Square word is spoken: the game was left instead of going on to the next shape.
		Assert.DoesNotContain("sound: SHW_word_Square", Host.Output);
	}

	[Fact]
	public void WorldMenuIconsStartShapeBuildingAndDrawingShapes()
	{
		Play.Start("ShapeWorldMenu");
		// The game has to be bought first; unpaid, it is passed over (see
		// WorldMenuStartsNoUnpaidGame).
		Billing.SetPurchased("k_ShapeWorld_ShapeBuilding");
		Play.Do("tap Icon1", "wait 6");
		Assert.Equal((int)AGGameIndex.k_ShapeWorld_ShapeBuilding, AGGameState.currentGameIndex);
		Assert.Contains("scene: SHW_Scene", Host.Output);

		Play.Start("ShapeWorldMenu");
		Billing.SetPurchased("k_ShapeWorld_DrawingShapes");
		Play.Do("tap Icon2", "wait 6");
		Assert.Equal((int)AGGameIndex.k_ShapeWorld_DrawingShapes, AGGameState.currentGameIndex);
		Assert.Contains("scene: SHW_DrawingShapes", Host.Output);
	}

	// Level 1 (two blocks): a block dragged along the pier stays out of the tug (a move, no end); both dragged down into the
	// tug rest on its floor, the star flies, the tug sails, 3 moves for 2 blocks give 3 stars (Great Job), level 2 is saved and follows.
	[Fact]
	public void SenseOfSpaceBlocksInTheTugSailItOffThenTheNextLevel()
	{
		// A drag that ends outside the tug still counts as a move, shown as 1.
		Play.Scene("SOA_Scene", "wait 8", "drag Level1_1(Clone) 2 -4", "wait 1");
		Assert.DoesNotContain("check for level completion", Host.Output);
		Assert.Equal("1", Play.Find("NumberOfMoves").GetComponent<TextMesh>().text);

		Play.Do("drag Level1_1(Clone) -9 -6", "drag Level1_2(Clone) -9 -6", "wait 1");
		// A block dragged into the tug rests on its floor at y -5.
		Assert.Equal(-5f, Play.Find("Level1_2(Clone)").transform.position.y, 2);
		Play.Do("wait 4");

		Assert.Contains("check for level completion", Host.Output);
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.NotNull(Play.Find("GreatJob(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("SOA_currentLevel"));
		Play.Do("wait 6");
		// The number spoken is the move count: 3 here and 4 in the test below.
		Assert.Contains("sound: SHW_number_3", Host.Output);
		Assert.NotNull(Play.Find("Level2_1(Clone)"));
		NoExceptions();
	}

	// Two moves more than the blocks' count and a quarter: one star (Well Done), without the celebration.
	[Fact]
	public void SenseOfSpaceExtraMovesGiveFewerStars()
	{
		Play.Scene("SOA_Scene", "wait 8", "drag Level1_1(Clone) 2 -4", "drag Level1_1(Clone) 4.7 -4",
			"drag Level1_1(Clone) -9 -6", "drag Level1_2(Clone) -9 -6", "wait 4");
		Assert.NotNull(Play.Find("WellDone(Clone)"));
		Play.Do("wait 4");
		Assert.Contains("sound: SHW_number_4", Host.Output);
		Assert.DoesNotContain("sound: SOA_celebration", Host.Output);
		NoExceptions();
	}

	// The level menu: a level past the child's is locked, the played one loads.
	[Fact]
	public void SenseOfSpaceMenuOpensPlayedLevelsOnly()
	{
		Play.Scene("SOA_Scene", "wait 8", "tap MenuButton", "wait 1");
		// The second level icon is renamed so the tap can target it; every icon shares the name
		// Level_Object(Clone).
		Host.AllObjects().Where(o => o.name == "Level_Object(Clone)").ElementAt(1).name = "Level2Icon";
		Play.Do("tap Level2Icon", "wait 1");
		// The back button is still there, so the locked level didn't load.
		Assert.NotNull(Play.Find("MenuBackButton"));

		Play.Do("tap Level_Object(Clone)", "wait 1");
		Assert.Null(Play.Find("MenuBackButton"));
		// Level 1 is logged twice: once when the scene starts and once when it is loaded from the
		// menu.
		Assert.Equal(2, Host.Output.Count(l => l == "SOA_Level: 1"));
		Assert.NotNull(Play.Find("Level1_1(Clone)"));
		NoExceptions();
	}

	// Barn: the menu handle opens the slider menu, a tapped icon puts its sticker on the scene (its name said), the handle
	// closes the menu, a tap on the sticker says its name again; the camera saves the picture; next clears it for the City.
	[Fact]
	public void StickersFromTheMenuOntoTheScenePictureSavedThenTheNextScene()
	{
		Play.Scene("SHW_CustomisingByStickers", "wait 4", "tap StickerMenuHandle", "wait 2",
			"tap ShapeWorld_Customising_Dog_stickericon", "wait 2", "tap StickerMenuHandle", "wait 2", "tap Dog/Dog");
		// The name is said twice: when the sticker is placed, and again when it is tapped.
		Assert.Equal(2, Host.Output.Count(l => l == "sound: ShapeWorld_Customising_Dog_sticker_iPad"));

		Play.Do("tap CameraButton", "wait 5");
		Assert.Contains("gallery: saved CustomisingByStickers_Screenshot_1.png (Barn)", Host.Output);

		Play.Do("tap NextButton", "wait 2");
		Assert.Contains("sound: sticker_next_scene", Host.Output);
		Assert.Contains("ShapeName:City", Host.Output);
		Assert.Equal(2, PlayerPrefs.GetInt("CS_currentLevel"));
		Assert.Null(Play.Find("Dog"));
		NoExceptions();
	}

	// While the menu is open a sticker stays put (a drag onto the bin is refused); with the menu closed the bin swallows it, once.
	[Fact]
	public void StickersGoInTheBinOnlyWithTheMenuClosed()
	{
		Play.Scene("SHW_CustomisingByStickers", "wait 4", "tap StickerMenuHandle", "wait 2",
			"tap ShapeWorld_Customising_Dog_stickericon", "wait 2", "drag Dog/Dog DustBin", "wait 1");
		// Still at x -68, where it was placed, because the drag was refused while the menu was
		// open.
		Assert.Equal(-68f, Play.Find("Dog").transform.position.x, 1);
		Assert.DoesNotContain("sound: sticker_delete_c", Host.Output);

		Play.Do("tap StickerMenuHandle", "wait 2", "drag Dog/Dog DustBin", "wait 2");
		// Assert.Single ensures the delete sound plays exactly once.
		Assert.Single(Host.Output, "sound: sticker_delete_c");
		Assert.Null(Play.Find("Dog"));
		NoExceptions();
	}
}
