using System.Linq;
using UnityEngine;
using Xunit;

public class ShapeWorldTests
{
	static void NoExceptions()
	{
		Assert.DoesNotContain(Host.Output, l => l.StartsWith("exception:"));
	}

	// Level 0 (Boat): the hull dropped away from its place returns to the tray; both pieces dropped on their places snap,
	// the star flies, the level is saved and level 1 (House) follows with its voice-over.
	[Fact]
	public void ShapeBuildingPiecesSnapOnTheirPlacesThenTheNextLevel()
	{
		Play.Scene("SHW_Scene", "wait 3", "drag rectangle01(Clone) 200 100");
		Assert.Equal(50f, Play.Find("rectangle01(Clone)").transform.position.x, 1);
		Assert.DoesNotContain("sound: ShapeWorld_Tangram_shapePlaced", Host.Output);

		Play.Do("drag triangle01(Clone) 0 86", "drag rectangle01(Clone) 0 -24", "wait 6");

		Assert.Equal(2, Host.Output.Count(l => l == "sound: ShapeWorld_Tangram_shapePlaced"));
		Assert.Contains("sound: ShapeWorld_Tangram_levelComplete", Host.Output);
		Assert.Equal(1, AGGameState.getStarCount());
		Assert.Equal(1, PlayerPrefs.GetInt("ShapeBuildingIndex"));
		Assert.Contains("sound: SHW_house", Host.Output);
		Assert.NotNull(Play.Find("square01(Clone)"));
		NoExceptions();
	}

	// The menu button reopens the game with the shapes menu: a shape past the child's level is locked, a played one loads.
	[Fact]
	public void ShapeBuildingMenuOpensPlayedShapesOnly()
	{
		Play.Scene("SHW_Scene", "wait 2", "tap ShapeMenuButton", "wait 2", "tap 1", "wait 1");
		Assert.Null(Play.Find("triangle01(Clone)"));

		Play.Do("tap 0", "wait 3");

		Assert.Contains("sound: SHW_boat", Host.Output);
		Assert.NotNull(Play.Find("triangle01(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShapeBuildingFromMenu"));
		NoExceptions();
	}

	static Color Pixel(int part, int x, int y)
	{
		return ((Texture2D)Play.Find("Circle").renderer.materials[part].mainTexture).GetPixel(x, y);
	}

	// Level 1 (Circle, two parts side by side): the red brush stroke that starts on part 0 paints it, and stops where it leaves
	// the part (nothing on part 1); the blue bucket fills part 0; the camera saves the picture and the Square follows.
	[Fact]
	public void DrawingShapesBrushStaysInItsPartBucketFillsThenTheNextShape()
	{
		Play.Scene("SHW_DrawingShapes", "wait 3", "tap UI_Brush", "tap Red", "drag 0 250 0");
		Assert.Contains("sound: word_Red", Host.Output);
		Assert.True(Pixel(0, 281, 141).r > 0.8f && Pixel(0, 281, 141).b < 0.1f);
		Assert.NotEqual(Pixel(0, 281, 141), Pixel(0, 356, 141));
		Assert.NotEqual(Pixel(0, 281, 141), Pixel(1, 381, 141));

		Play.Do("tap Blue", "tap UI_Bucket", "tap 0");
		Assert.True(Pixel(0, 400, 50).b > 0.6f && Pixel(0, 400, 50).r < 0.2f);

		Play.Do("tap UI_Camera", "wait 8");
		Assert.Contains("gallery: saved DrawingShapes_Screenshot_1.png (Circle)", Host.Output);
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
		Assert.Contains("sound: SHW_word_Square", Host.Output);
		NoExceptions();
	}

	[Fact]
	public void WorldMenuIconsStartShapeBuildingAndDrawingShapes()
	{
		Play.Scene("ShapeWorldMenu", "tap Icon1", "wait 6");
		Assert.Equal((int)AGGameIndex.k_ShapeWorld_ShapeBuilding, AGGameState.currentGameIndex);
		Assert.Contains("scene: SHW_Scene", Host.Output);

		Play.Scene("ShapeWorldMenu", "tap Icon2", "wait 6");
		Assert.Equal((int)AGGameIndex.k_ShapeWorld_DrawingShapes, AGGameState.currentGameIndex);
		Assert.Contains("scene: SHW_DrawingShapes", Host.Output);
	}
}
