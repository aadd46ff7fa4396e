using UnityEngine;

// Resources folders of the Play Pen's art, animations, sounds and prefabs.
public class JW_PP_Constants
{
	public static string spritesPath = "PlayPen/Sprites/";
	public static string animationsPath = "PlayPen/Animations/";
	public static string sfxPath = "PlayPen/Sounds/";
	public static string prefabsPath = "PlayPen/Prefabs/";
	public static string particlesPath = "PlayPen/Sprites/Particles/";
	public static string toysPath = "PlayPen/Sprites/Toys/";
	public static string slingPath = "PlayPen/Sprites/Sling/";
}
