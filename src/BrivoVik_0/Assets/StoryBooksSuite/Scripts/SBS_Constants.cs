using UnityEngine;
using System.Collections;

public class SB_Constants
{
	/** Folder path to the sprites ... */
	public static string _SPRITES = "StoryBooks/Sprites/";
	public static string _PREFABS = "StoryBooks/Prefabs/";
	public static string _ICONS   = "StoryBooks/Sprites/Icons/";
	public static string _NICKNACK = "StoryBooks/Sprites/NickNack/";
	public static string _BACKGROUND   = "StoryBooks/Sprites/Background/";
	public static string _CLIPS = "StoryBooks/Clips/";

	/// <summary>
	/// Delta time value for pausing the execution of Story frame...
	/// The value which is taken by default is 0.1 But for some weird cases in user testing,
	/// Clip gets paused during its loading .. So to avoid that we set the value to 0.18 ..
	/// </summary>
	public static float DELTA_TIME_TO_PAUSE = 0.18f;

	/// <summary>
	/// Returns the first collider hit by a ray from the main camera through the screen point, or
	/// null.
	/// </summary>
	public static GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}
		return null;
	}
	
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// Distance at which the ray reaches z = 0, so the result lies on that plane; needs a
		// nonzero ray z direction.
		float distance = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(distance);
	}

	/// <summary>
	/// Splits the phrase frames.
	/// </summary>
	/// <returns>The phrase frames.</returns>
	/// <param name="_frames">Frames.</param>
	public static ArrayList GetPhrasesFrames(string _frames)
	{
		ArrayList _phraseFrames = new ArrayList();
		// "3-7-12" gives "3", "7", "12" as strings; text without '-' gives one entry.
		var frames = _frames.Split('-');
		
		for(int i = 0; i < frames.Length; i++)
			_phraseFrames.Add(frames[i]);
		
		return _phraseFrames;
	}
}
