/*
 * Sets the background texture from the gameplay layer's colour choice, then cross-fades two wave
 * overlays in an endless loop: each fade's completion calls AnimateBackGround, which starts the
 * next fade.
 */
using UnityEngine;

public class WESW_BackgroundScript : MonoBehaviour {
	
	
	public GameObject bg;
	public GameObject bgWave1;
	public GameObject bgWave2;
	
	public GameplayLayer gameMainCtrl;
	private float alphaWave1 = 1.0f;
	
	
	// Use this for initialization
	void Start () {
		createBackground();
	}
	
	private void createBackground(){
		bgWave2.renderer.material.color = new Color(1,1,1,0);
		
		if(gameMainCtrl.backgroundColor == GameplayLayer.WESW_BackGroundColor.k_Red){
			bg.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource("WhatElseStartWith/WhatElseStarsWith_BG02") as Texture2D;
		}
		
		// The waves always get opposite alphas (alphaWave1 and 1 - alphaWave1), so one fades in
		// while the other fades out over two seconds after a one-second delay.
		alphaWave1 = 0;
		
		
		iTween.FadeTo(bgWave1,iTween.Hash("alpha",alphaWave1, "delay", 1.0f, "time",2.0f));
		iTween.FadeTo(bgWave2,iTween.Hash("alpha",1.0f-alphaWave1, "delay", 1.0f,  "time",2.0f, "onComplete","AnimateBackGround", "oncompletetarget", this.gameObject)); 
	}
	
	/// <summary>
	/// Flips the target alpha between 0 and 1 and chains itself again through onComplete.
	/// </summary>
	void AnimateBackGround(){
		if(alphaWave1 == 0){
			alphaWave1 = 1.0f;
		}else{
			alphaWave1 = 0;	
		}
		iTween.FadeTo(bgWave1,iTween.Hash("alpha",alphaWave1, "delay", 1.0f, "time",2.0f));
		iTween.FadeTo(bgWave2,iTween.Hash("alpha",1.0f-alphaWave1, "delay", 1.0f,  "time",2.0f, "onComplete","AnimateBackGround", "oncompletetarget", this.gameObject)); 
	}
}
