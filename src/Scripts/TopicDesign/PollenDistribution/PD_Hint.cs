/*
 * Instantiates hint prefabs and fills their number sprites. Each static factory loads one prefab,
 * looks up its PD_Hint component and sets frames named after the given values, for example 7
 * becomes "7.png". The factors and division hints take a list from RU_Helper.GetIntArray and show
 * one or two of its entries through SetFrameNameForNumberSprite, hiding the second sprite when
 * there is only one. ShowCross and HideCross toggle an optional cross sprite on the created hint.
 */
using UnityEngine;
using System.Collections;

public class PD_Hint : RU_Sprite {
	/// <summary>
	/// These sprite fields are filled in by the prefab; a prefab may leave some unset, which is why
	/// the cross methods null-check sprite_cross.
	/// </summary>
	public RU_Sprite sprite_bubble;
	public RU_Sprite sprite_value1;
	public RU_Sprite sprite_value2;
	public RU_Sprite sprite_value3;
	public RU_Sprite sprite_symbol;
	public RU_Sprite sprite_cross;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public static PD_Hint CreateHintForNumber(int number) {
		GameObject go = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("PollenDistribution/Prefabs/PD_Hint_Bee"));
		PD_Hint ret = go.GetComponent<PD_Hint>();
		string frameName = number + ".png";
		Cocos2DExtensions.SetSpriteFrameWithName(ret.sprite_value1.gameObject, frameName);
		ret.sprite_value1.spriteFrameName = frameName;
		return ret;
	}
	
	/// <summary>
	/// Reads the entry at index as an int and uses it both to swap the displayed frame and to store
	/// the frame name on the sprite.
	/// </summary>
	public void SetFrameNameForNumberSprite(ArrayList digitsArray, int index, RU_Sprite sprite) {
		int digitValue = (int)digitsArray[index];
		string frameName = digitValue + ".png";
		Cocos2DExtensions.SetSpriteFrameWithName(sprite.gameObject, frameName);
		sprite.spriteFrameName = frameName;
	}
	
	public static PD_Hint CreateHintForFactors(int totalPollens) {
		GameObject go = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("PollenDistribution/Prefabs/PD_Hint_Factors"));
		PD_Hint ret = go.GetComponent<PD_Hint>();
		ArrayList digitsArray = RU_Helper.GetIntArray(totalPollens, totalPollens);
		// With a single entry it is centred at z -5 and enlarged to 1.5 so it fills the bubble
		// alone; any other count shows entries 0 and 1 side by side at the same scale.
		if (digitsArray.Count == 1) {
			ret.SetFrameNameForNumberSprite(digitsArray, 0, ret.sprite_value1);
			ret.sprite_value1.transform.localPosition = new Vector3(0, 0, -5);
			ret.sprite_value1.transform.localScale = new Vector3(1.5f, 1.5f, 0);
			ret.sprite_value2.gameObject.SetActive(false);
		} else {
			ret.SetFrameNameForNumberSprite(digitsArray, 0, ret.sprite_value1);
			ret.sprite_value1.transform.localScale = new Vector3(1.5f, 1.5f, 0);
			ret.SetFrameNameForNumberSprite(digitsArray, 1, ret.sprite_value2);
			ret.sprite_value2.transform.localScale = new Vector3(1.5f, 1.5f, 0);
		}
		return ret;
	}

	public static PD_Hint CreateHintForDivision(int totalPollens, int numberOfBees) {
		GameObject go = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("PollenDistribution/Prefabs/PD_Hint_Division"));
		PD_Hint ret = go.GetComponent<PD_Hint>();
		ArrayList digitsArray = RU_Helper.GetIntArray(totalPollens, totalPollens);
		// A single entry is moved to local x 0 to sit centred in place of the two-sprite layout.
		if (digitsArray.Count == 1) {
			ret.SetFrameNameForNumberSprite(digitsArray, 0, ret.sprite_value1);
			RU_Helper.UpdateLocalX(ret.sprite_value1.gameObject, 0);
			ret.sprite_value2.gameObject.SetActive(false);
		} else {
			ret.SetFrameNameForNumberSprite(digitsArray, 0, ret.sprite_value1);
			ret.sprite_value1.transform.localScale = new Vector3(1, 1, 0);
			ret.SetFrameNameForNumberSprite(digitsArray, 1, ret.sprite_value2);
			ret.sprite_value2.transform.localScale = new Vector3(1, 1, 0);
		}
		// Only the stored frame name of sprite_value3 is assigned here, without the
		// SetSpriteFrameWithName call used for the other sprites.
		ret.sprite_value3.spriteFrameName = numberOfBees + ".png";
		return ret;
	}

	/// <summary>
	/// Shows two values directly, for example pollensPerBee 3 and numberOfBees 4 give frames
	/// "3.png" and "4.png".
	/// </summary>
	public static PD_Hint CreateHintForTransition(int pollensPerBee, int numberOfBees) {
		GameObject go = (GameObject)GameObject.Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("PollenDistribution/Prefabs/PD_Hint_Transition"));
		PD_Hint ret = go.GetComponent<PD_Hint>();
		string frameName = pollensPerBee + ".png";
		Cocos2DExtensions.SetSpriteFrameWithName(ret.sprite_value1.gameObject, frameName);
		ret.sprite_value1.spriteFrameName = frameName;
		frameName = numberOfBees + ".png";
		Cocos2DExtensions.SetSpriteFrameWithName(ret.sprite_value2.gameObject, frameName);
		ret.sprite_value2.spriteFrameName = frameName;
		return ret;
	}

	public void ShowCross(bool show) {
		if(sprite_cross != null) {
			// Starting from zero scale makes the elastic tween to 1 over 0.7 seconds pop the cross
			// into view.
			sprite_cross.gameObject.transform.localScale = Vector3.zero;
			sprite_cross.gameObject.SetActive(show);
			iTween.ScaleTo(sprite_cross.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.7f, "easetype", iTween.EaseType.easeOutElastic));
		}
	}
	
	/// <summary>
	/// Does nothing on hint prefabs that have no cross sprite.
	/// </summary>
	public void HideCross() {
		if(sprite_cross != null) {
			sprite_cross.gameObject.SetActive(false);
		}
	}
}
