/*
 * Describes one character by the cloth tags allowed in each slot and the tags currently worn, and
 * compares two such records. Every allowed-tag list starts out holding NONE_TAG, and every current
 * tag starts as NONE_TAG. A fresh record therefore matches an undressed one until its lists are
 * filled in.
 */
using UnityEngine;
using System.Collections;

public class ICC_Character_Comp_Info {

	public string characterName;
	public string displayName;

	public ArrayList bodyTags;
	public ArrayList lowerTags;
	public ArrayList glassesTags;
	public ArrayList hairTags;
	public ArrayList hatTags;
	public ArrayList accessoriesTags;
	public int currentBodyTag;
	public int currentLowerTag;
	public int currentGlassesTag;
	public int currentHairTag;
	public int currentHatTag;
	public int currentBgTag;
	public int priority;
	public ArrayList accessoriesTagsToUnlock;

	public ICC_Character_Comp_Info() {
		bodyTags = new ArrayList() { ICC_Config.ClothNameTag.NONE_TAG };
		lowerTags = new ArrayList(){ ICC_Config.ClothNameTag.NONE_TAG};
		hairTags = new ArrayList(){ ICC_Config.ClothNameTag.NONE_TAG};
		hatTags = new ArrayList(){ICC_Config.ClothNameTag.NONE_TAG};
		glassesTags = new ArrayList(){ICC_Config.ClothNameTag.NONE_TAG};
		accessoriesTags = new ArrayList() { ICC_Config.ClothNameTag.NONE_TAG};
		accessoriesTagsToUnlock = new ArrayList() { ICC_Config.ClothNameTag.NONE_TAG};
		
		
		currentBodyTag = ICC_Config.ClothNameTag.NONE_TAG;
		currentLowerTag = ICC_Config.ClothNameTag.NONE_TAG;
		currentHatTag = ICC_Config.ClothNameTag.NONE_TAG;
		currentHairTag = ICC_Config.ClothNameTag.NONE_TAG;
		currentGlassesTag = ICC_Config.ClothNameTag.NONE_TAG;
		currentBgTag = ICC_Config.ClothNameTag.NONE_TAG;
		
		priority = 1;
	}

	/// <summary>
	/// Treats this record as the reference and characterInfo as the dressed state. Each of the
	/// other's current body, lower, glasses, hair and hat tags must appear in this record's
	/// matching list; currentBgTag is not compared, and a null argument gives false.
	/// </summary>
	public bool IsCharaterEqualToCharacter(ICC_Character_Comp_Info characterInfo) {
		bool isCharacterEqual = false;
		
		if (	characterInfo != null 
			&& bodyTags.Contains(characterInfo.currentBodyTag) 
			&& lowerTags.Contains(characterInfo.currentLowerTag) 
			&& glassesTags.Contains(characterInfo.currentGlassesTag)
			&& hairTags.Contains(characterInfo.currentHairTag)
			&& hatTags.Contains(characterInfo.currentHatTag)
		  ) {
		
			bool everyReferenceMatched = true;
			if( everyReferenceMatched ) {
				// Accessories must match as whole lists: the same count, with each of the other's
				// entries found here. Example: {NONE_TAG, 5} against {NONE_TAG, 5} is equal, while
				// against {NONE_TAG} the counts differ and the result is false. Entries are not
				// counted one for one, so {5, 5} passes against {5, 7}.
				if( accessoriesTags.Count == characterInfo.accessoriesTags.Count ) {
					isCharacterEqual = true;
					foreach( int i in characterInfo.accessoriesTags ) {
							if( accessoriesTags.Contains( i ) ) {
								isCharacterEqual = true;
							}
							else {
								isCharacterEqual = false;
								break;
							}
					}
				}
			}
			else {
				isCharacterEqual = true;
				Debug.Log("Found: " + characterName );
			}
		}

		return isCharacterEqual;
	}
	
	
	/// <summary>
	/// Looser test that needs only the body and lower tags to fit; a null argument gives false.
	/// </summary>
	public bool IsReferenceMatchedWithCharacter(ICC_Character_Comp_Info characterInfo) {
		bool isMatchingReference = false;
		if (	characterInfo != null && bodyTags.Contains(characterInfo.currentBodyTag) && lowerTags.Contains(characterInfo.currentLowerTag) ) {
			isMatchingReference = true;
		}
		return isMatchingReference;
	}
	
	public void DisplayCharacterName() {
	}

}
