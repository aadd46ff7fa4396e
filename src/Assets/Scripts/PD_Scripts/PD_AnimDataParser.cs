/*
 * Loads one plist of named animations into a hashtable and turns a named entry into a list of
 * frame descriptions for sprite animators. The body-part and big-bee classes reach it through the
 * lazily created shared instance. LoadPlistData must run once before any lookup, or rootTable is
 * still null and the index in GetFramesInfoForAnimation throws.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

public class PD_AnimDataParser
{
	

	/// <summary>
	/// Key prefixes; callers append a part name, as in "Anim_Idle1_" plus "Body".
	/// </summary>
	public const string PD_Key_Anim_Idle1 		= "Anim_Idle1_";
	public const string PD_Key_Anim_BigBee 		= "Anim_BigBee";
	public const string PD_Key_Anim_Yes 		= "Anim_Yes_";
	public const string PD_Key_Anim_No 			= "Anim_No_";
	public const string PD_Key_Anim_Touch1		= "Anim_Touch1_";

	private TextAsset myPlist;
	private Hashtable rootTable;

	private PD_AnimDataParser ()
	{
	}

	private static PD_AnimDataParser _singleton=null;

	public void LoadPlistData ()
	{
		myPlist = (TextAsset)LoadLocalGame.getAssetAccordingToAvailableResource("PollenDistribution/Data_Plists/PD_Animations");
		rootTable = new Hashtable();
		PListManager.ParsePListFile(myPlist.text, ref rootTable);
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	//Accessor for the class singleton
	public static PD_AnimDataParser SharedInstance {
		get {
			if (_singleton == null) {
				_singleton = new PD_AnimDataParser ();
			}
			return _singleton;
		}
	}

	/// <summary>
	/// Builds new RU_FrameInfo objects on every call, so callers may edit them freely, and returns
	/// null when the key is missing. Numbers are parsed with the invariant culture so "0.1" reads
	/// the same in every locale.
	/// </summary>
	public ArrayList GetFramesInfoForAnimation (string animation)
	{
		ArrayList myArray=null;
		
		ArrayList arrayOfAnimFrames = (ArrayList)rootTable [animation];
		
		if (arrayOfAnimFrames != null) {
			
			myArray = new ArrayList ();
			
			foreach (Hashtable frameInfo in arrayOfAnimFrames) {
				RU_FrameInfo info = new RU_FrameInfo ();
				info.duration = float.Parse ((string)frameInfo ["duration"], CultureInfo.InvariantCulture);
				info.scaleX = float.Parse ((string)frameInfo ["scaleX"], CultureInfo.InvariantCulture);
				info.scaleY = float.Parse ((string)frameInfo ["scaleY"], CultureInfo.InvariantCulture);
				info.frameName = (string)frameInfo ["frame_name"];
				info.spriteSheetName = (string)frameInfo ["ss_name"];
				myArray.Add (info);
				info = null;
			}
		}
		return myArray;
	}
	
	/// <summary>
	/// After this, the next SharedInstance access makes an instance with no data, so LoadPlistData
	/// has to be called again.
	/// </summary>
	public void DestroySharedInstance ()
	{
		_singleton = null;
	}
}
