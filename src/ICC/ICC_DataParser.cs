/*
 * Singleton that parses the game data plist once, in its constructor, on first access to
 * SharedInstance, then answers lookups from the parsed root table. Per-character completion
 * requirements become ICC_Character_Comp_Info objects at load time and are cached. Cloth and
 * background lists are returned raw from the scrollable-objects section. GetAllAccessories goes
 * further and builds live ICC_Accessory objects with position, location type, tag and z offset
 * filled in.
 */
using System;
using System.Collections;
using UnityEngine;

public class ICC_DataParser 
{
	#region Constants
	/// <summary>
	/// Top-level keys of the plist; the character key is spelled exactly as stored in the data.
	/// </summary>
	const string KEY_CHARACTER_INFORMATION 		= "ICC_Charactes_Information";
	const string KEY_SCROLLABLE_OBJECTS_INFO 	= "ICC_ScrollLayer_Objects_Info";
	
	/// <summary>
	/// Keys inside the scrollable-objects section, plus completion_info, which sits inside each
	/// character.
	/// </summary>
	const string KEY_BODIES_INFO 		= "bodies_info";
	const string KEY_LOWERS_INFO 		= "lowers_info";
	const string KEY_GLASSES_INFO 		= "glasses_info";
	const string KEY_HAIRS_INFO 		= "hairs_info";
	const string KEY_HATS_INFO 			= "hats_info";
	const string KEY_ACCESSORIES_INFO 	= "accessories_info";
	const string KEY_BACKGROUNDS_INFO 	= "backgrounds_info";
	const string KEY_COMPLETION_INFO 	= "completion_info";
	#endregion

	private TextAsset myPlist;
	private Hashtable rootTable;
	
	public ArrayList charactersCompletionInfo;
	
	private ICC_DataParser()
	{
		LoadPlistData();
		LoadCharactersCompletionInfo();
	}
	
	
	private static ICC_DataParser _singleton = null;

	/// <summary>
	/// rootTable is reset before parsing, so anything parsed earlier is discarded even when this
	/// parse fails.
	/// </summary>
	private void LoadPlistData()
	{
		myPlist = (TextAsset)LoadLocalGame.getAssetAccordingToAvailableResource("ICC/Data Plists/ICC_GameData");
		rootTable = new Hashtable();
	
	  	if(PListManager.ParsePListFile(myPlist.text, ref rootTable))
		{
			Debug.Log("Data Plist Loaded");
		}
	}

	/// <summary>
	/// Maps a location type to a small z offset, with left and right variants sharing one value.
	/// For example "Location_Type_Left_Pocket" gives Z_POS_POCKETS, -2, and any unlisted type gives
	/// 0.
	/// </summary>
	private int GetZPositionForLocationType(string locationType)
	{
		int zPosition = 0;
		switch (locationType) 
		{
			case "Location_Type_Left_Leg":
			case "Location_Type_Right_Leg":
			{
				zPosition = ICC_Constants.Z_POS_LEGS;
				break;
			}
			case "Location_Type_Left_Arm":
			case "Location_Type_Right_Arm":
			{
				zPosition = ICC_Constants.Z_POS_ARMS;
				break;
			}
			case "Location_Type_Shoes":
			{
				zPosition = ICC_Constants.Z_POS_SHOES;
				break;
			}
			case "Location_Type_Neck":
			{
				zPosition = ICC_Constants.Z_POS_NECK;
				break;
			}
			case "Location_Type_Head":
			{
				zPosition = ICC_Constants.Z_POS_HEAD;
				break;
			}
			case "Location_Type_Under_Left_Arm":
			case "Location_Type_Under_Right_Arm":
			{
				zPosition = ICC_Constants.Z_POS_UNDER_ARMS;
				break;
			}
			case "Location_Type_Left_Pocket":
			case "Location_Type_Right_Pocket":
			{
				zPosition = ICC_Constants.Z_POS_POCKETS;
				break;
			}
		}
		return zPosition;
	}
	
	/// <summary>
	/// Builds one ICC_Character_Comp_Info for each character that has completion_info and skips
	/// characters without it. Hashtable enumeration order is unspecified, so the resulting list
	/// does not follow plist order.
	/// </summary>
	private void LoadCharactersCompletionInfo()
	{		
		ArrayList arrCharacters = new ArrayList();
		Hashtable dictAllCharacters = (Hashtable)rootTable[KEY_CHARACTER_INFORMATION];
		foreach(String characterKey in dictAllCharacters.Keys)
		{
			string characterName = characterKey;
			
			Hashtable dictCharacter = (Hashtable)dictAllCharacters[characterKey];
			Hashtable dictCompletionInfo = (Hashtable)dictCharacter[KEY_COMPLETION_INFO];
			// A tag list holding this value is replaced by a fixed list for its category. For
			// example, a body list of "-5" converts to [-5] and becomes [0, 1].
			const int WRONG_TAG_VALUE = -5;
			if(dictCompletionInfo != null)
			{
				ICC_Character_Comp_Info character = new ICC_Character_Comp_Info();
				character.characterName = characterName;
				character.accessoriesTags = new ArrayList();
				// Each category is optional, and when it is absent the matching tag list on the
				// character is left unset.
				ArrayList arrTags = null;
				
				if(dictCompletionInfo["display_name"] != null)
				{
					character.displayName = (string)dictCompletionInfo["display_name"];
				}
				
				if((arrTags = (ArrayList)dictCompletionInfo["body"]) != null)
				{
					arrTags = RU_Helper.ConvertStringArrayListToInt(arrTags);
					if(arrTags.Contains(WRONG_TAG_VALUE))
						arrTags = new ArrayList(){ 0, 1 };
					character.bodyTags = arrTags;
				}
					
				if((arrTags = (ArrayList)dictCompletionInfo["lower"]) != null)
				{
					arrTags = RU_Helper.ConvertStringArrayListToInt(arrTags);
					if(arrTags.Contains(WRONG_TAG_VALUE))
						arrTags = new ArrayList(){ 3, 1, 4, 6 };
					character.lowerTags = arrTags;
				}
				
				if((arrTags = (ArrayList)dictCompletionInfo["hat"]) != null)
				{
					arrTags = RU_Helper.ConvertStringArrayListToInt(arrTags);
					if(arrTags.Contains(WRONG_TAG_VALUE))
						arrTags = new ArrayList(){ 0, 1 };
					character.hatTags = arrTags;
				}
				
				if((arrTags = (ArrayList)dictCompletionInfo["hair"]) != null)
				{
					arrTags = RU_Helper.ConvertStringArrayListToInt(arrTags);
					if(arrTags.Contains(WRONG_TAG_VALUE))
						arrTags = new ArrayList(){ 0, 1, 2, 3, 5, 6, 7};
					character.hairTags = arrTags;
				}
				
				if((arrTags = (ArrayList)dictCompletionInfo["glasses"]) != null)
				{
					arrTags = RU_Helper.ConvertStringArrayListToInt(arrTags);
					if(arrTags.Contains(WRONG_TAG_VALUE))
						arrTags = new ArrayList(){ 0, 4, 5 };
					character.glassesTags = arrTags;
				}
				
				if(dictCompletionInfo["accessories"] != null)
				{
					character.accessoriesTags = (ArrayList)dictCompletionInfo["accessories"];
					character.accessoriesTags = RU_Helper.ConvertStringArrayListToInt(character.accessoriesTags);
				}
				// Unlike the other tag lists, these entries are kept as parsed and not converted
				// to int.
				if(dictCompletionInfo["accessoriesToUnlock"] != null)
				{
					character.accessoriesTagsToUnlock = (ArrayList)dictCompletionInfo["accessoriesToUnlock"];
				}
				
				if(dictCompletionInfo["bg"] != null)
				{
					// bg and priority are unboxed straight to int, so the plist must store them as
					// integers.
					character.currentBgTag = (int)dictCompletionInfo["bg"];
				}
				
				if (dictCompletionInfo["priority"] != null) 
				{
					character.priority = (int)dictCompletionInfo["priority"];
				}
				
				arrCharacters.Add(character);
				character = null;
			}
		}
		
		// With no qualifying characters the field keeps its previous value, which is null on a
		// fresh instance.
		if(arrCharacters.Count > 0)
		{
			charactersCompletionInfo = arrCharacters;
		}
		arrCharacters = null;
	}
	#region Public Functions
	public static ICC_DataParser SharedInstance
    {
		get
		{
   			if(_singleton == null)
			{
				_singleton = new ICC_DataParser();
			}
		
      		return _singleton;
		}
	}
	
	public void SetupDataParser()
	{		
		getClothsDataForType(ICC_Cloth.ICCClothType.kICCClothTypeGlasses);
	}
	
	/// <summary>
	/// Returns the list of tables stored under the type's key, or null when that key is absent. The
	/// list is the one held in rootTable, so changes to it affect later lookups.
	/// </summary>
	public ArrayList getClothsDataForType(ICC_Cloth.ICCClothType type)
	{
		ArrayList array = null;
		Hashtable dictybidatas = (Hashtable)rootTable[KEY_SCROLLABLE_OBJECTS_INFO];
		string strKey = String.Empty;
		switch (type)
		{
			case ICC_Cloth.ICCClothType.kICCClothTypeShirt:
				strKey = KEY_BODIES_INFO;
				break;
			case ICC_Cloth.ICCClothType.kICCClothTypeLower:
				strKey = KEY_LOWERS_INFO;
				break;
			case ICC_Cloth.ICCClothType.kICCClothTypeHair:
				strKey = KEY_HAIRS_INFO;
				break;
			case ICC_Cloth.ICCClothType.kICCClothTypeHat:
				strKey = KEY_HATS_INFO;
				break;
			case ICC_Cloth.ICCClothType.kICCClothTypeGlasses:
				strKey = KEY_GLASSES_INFO;
				break;
			case ICC_Cloth.ICCClothType.kICCClothTypeAccessory:
				strKey = KEY_ACCESSORIES_INFO;
				break;
			default:
				break;
		}
		array = (ArrayList)dictybidatas[strKey];
		return array;
	}
	
	/// <summary>
	/// Creates a fresh ICC_Accessory for every accessory entry on each call, skipping entries whose
	/// CreateCloth result tests false, such as null. Position is parsed from its string form and
	/// tag must be stored as an integer. final_image_name is optional and the accessory keeps its
	/// default when it is missing, while zPos comes from the location type.
	/// </summary>
	public ArrayList GetAllAccessories()
	{
		ArrayList arrAccessories = new ArrayList();
		ArrayList arrAccDataInfo = getClothsDataForType(ICC_Cloth.ICCClothType.kICCClothTypeAccessory);
		foreach(Hashtable dictAccessoryInfo in arrAccDataInfo)
		{
			string fileName = (string)dictAccessoryInfo["file_name"];
			Vector3 vectFinalPosToIcky = ICC_Helper.GetVector3FromString((string)dictAccessoryInfo["position"]);
			string locationType = (string)dictAccessoryInfo["location_type"];
			string finalImageName = (string)dictAccessoryInfo["final_image_name"];
			string displayName = (string)dictAccessoryInfo["display_name"];
			int tag = (int)dictAccessoryInfo["tag"];
			ICC_Accessory accessory = ICC_Accessory.CreateCloth(fileName);
			if (accessory)
			{
				accessory.fileName = fileName;
				accessory.finalPosition = vectFinalPosToIcky;
				accessory.locationType = locationType;
				accessory.displayName = displayName;
				accessory.clothTag = tag;
				if(finalImageName != null)
				{
					accessory.finalImageName = finalImageName;
				}
				accessory.zPos = GetZPositionForLocationType(accessory.locationType);
				arrAccessories.Add(accessory);
			}
		}		
		return arrAccessories;
	}
	
	/// <summary>
	/// Returns the raw list of background tables from the scrollable-objects section.
	/// </summary>
	public ArrayList GetDataForBackground()
	{
		ArrayList array = null;
		Hashtable dictybidatas = (Hashtable)rootTable[KEY_SCROLLABLE_OBJECTS_INFO];
		array = (ArrayList)dictybidatas[KEY_BACKGROUNDS_INFO];
		return array;
	}

	/// <summary>
	/// Returns the cached list itself, which is null when no character had completion info.
	/// </summary>
	public ArrayList GetCharactersCompletionInfo()
	{
		return charactersCompletionInfo;
	}
	
	/// <summary>
	/// The next SharedInstance access parses the plist again and rebuilds the completion info.
	/// </summary>
	public void DestroySharedInstance()
	{
		_singleton = null;
	}
	#endregion
}
