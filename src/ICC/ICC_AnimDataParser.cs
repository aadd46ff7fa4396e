/*
 * Singleton that loads animation keyframe data from a plist into a Hashtable and serves it by
 * animation name. The constructor loads nothing, so LoadPlistData must run before either lookup.
 * It must also run again after DestroySharedInstance, since the next SharedInstance access builds
 * an empty instance. Each animation maps to a list of keyframe tables, read either as raw strings
 * for one key or as ICC_FrameInfo objects.
 */
using System.Collections;
using UnityEngine;

public class ICC_AnimDataParser 
{
	#region Constants
 		/// <summary>
 		/// Animation names used as keys into the loaded plist; the point key maps to the idle
 		/// look-up animation.
 		/// </summary>
 		public const string ICC_Key_Anim_Point					= "Idle_Look_Up";
	public const string ICC_Key_Anim_Reset					= "Reset_Icky";
	public const string ICC_Key_Anim_Blink_Left_Eye			= "Blink_Left_Eye";
	public const string ICC_Key_Anim_Blink_Right_Eye		= "Blink_Right_Eye";
	public const string ICC_Key_Anim_Close_Left_Eye			= "Close_Left_Eye";
	public const string ICC_Key_Anim_Close_Right_Eye		= "Close_Right_Eye";
	public const string ICC_Key_Anim_Close_Left_Eye_For_Nod1= "Close_Left_Eye_For_Nod1";
	public const string ICC_Key_Anim_Close_Right_Eye_For_Nod1= "Close_Right_Eye_For_Nod1";
	public const string ICC_Key_Anim_Look_Up_Left_Eye		= "Look_Up_Left_Eye";
	public const string ICC_Key_Anim_Look_Up_Right_Eye		= "Look_Up_Right_Eye";
	public const string ICC_Key_Anim_Look_Right_Right_Eye	= "Look_Right_Right_Eye";
	public const string ICC_Key_Anim_Look_Right_Left_Eye	= "Look_Right_Left_Eye";
	public const string ICC_Key_Anim_Look_Left_Right_Eye	= "Look_Left_Right_Eye";
	public const string ICC_Key_Anim_Look_Left_Left_Eye		= "Look_Left_Left_Eye";
	public const string ICC_Key_Anim_Laugh_1		= "Laugh_1";
	public const string ICC_Key_Anim_Laugh_2	= "Laugh_2";
	#endregion
	
	TextAsset myPlist;
	Hashtable rootTable;
	
	private ICC_AnimDataParser()
	{
		Debug.Log("ICC_AnimDataParser Constructor Called");
	}
	
	
	private static ICC_AnimDataParser _singleton = null;
	
	/// <summary>
	/// Each call replaces the previous table, and the debug message is logged only when parsing
	/// succeeds.
	/// </summary>
	public void LoadPlistData()
	{
		 myPlist = (TextAsset)LoadLocalGame.getAssetAccordingToAvailableResource("ICC/Data Plists/ICC_Animations");
		rootTable = new Hashtable();
	
	  	if(PListManager.ParsePListFile(myPlist.text, ref rootTable))
		{
			Debug.Log("Animation Data Plist Loaded");
		}
	}
	
	void Start () 
	{	


	}
	
	void Update () 
	{
		
	}
	
	public static ICC_AnimDataParser SharedInstance
    {
		get
		{
   			if(_singleton == null)
			{
				_singleton = new ICC_AnimDataParser();
			}
		
      		return _singleton;
		}
	}
	
	/// <summary>
	/// Collects the string stored under key in each keyframe of the animation and skips keyframes
	/// that lack it. An unknown animation yields a null list, and the foreach over it throws.
	/// </summary>
	public ArrayList GetValuesForKey(string key, string forAnimation)
	{
		ArrayList values = new ArrayList();
		ArrayList animValues = (ArrayList)rootTable[forAnimation];
		foreach(Hashtable animations in animValues)
		{
			string strVal =(string)animations[key];
			if(strVal != null)
			{
				values.Add(strVal);
			}
		}
		return values;
	}
	
	/// <summary>
	/// Returns null for an unknown animation, otherwise one ICC_FrameInfo per keyframe in plist
	/// order. Values parse with the invariant culture, so "0.5" reads as one half on any device
	/// locale.
	/// </summary>
	public ArrayList GetFramesInfoForAnimation(string animation)
	{
		ArrayList arrFramesInfo = null;
		ArrayList dictAllKeyFrameInfo = (ArrayList)rootTable[animation];
		if(dictAllKeyFrameInfo != null)
		{
			arrFramesInfo = new ArrayList();
			foreach(Hashtable keyFrame in dictAllKeyFrameInfo)
			{
				ICC_FrameInfo frameInfo = new ICC_FrameInfo();
				 frameInfo.duration = float.Parse((string)keyFrame["duration"], System.Globalization.CultureInfo.InvariantCulture);
				 frameInfo.scaleX = float.Parse((string)keyFrame["scaleX"], System.Globalization.CultureInfo.InvariantCulture);
				 frameInfo.scaleY = float.Parse((string)keyFrame["scaleY"], System.Globalization.CultureInfo.InvariantCulture);
				 frameInfo.frameName = (string)keyFrame["frame_name"];
				 arrFramesInfo.Add(frameInfo);
				frameInfo = null;
			}
		}
		return arrFramesInfo;
	}
	
	/// <summary>
	/// Drops only the static reference; the next SharedInstance access creates a new, unloaded
	/// instance.
	/// </summary>
	public void DestroySharedInstance()
	{
		_singleton = null;
	}
}
