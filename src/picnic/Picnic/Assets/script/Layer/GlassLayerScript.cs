/*
 * Models a drinkable glass whose liquid sprite, the child tagged "Finish", moves down one step per
 * sip and up one step per pour. sipsRemaining starts at totalSips and stays between 0 and
 * totalSips. Taps call takeSip, while addWater is called from outside with a jug type. Sip, slurp,
 * pour and empty sounds each rotate through a PlayerPrefs counter. waterFillingDelegate fires
 * after a pour finishes animating.
 */
using UnityEngine;
using System.Collections;

public class GlassLayerScript : MonoBehaviour {
  public delegate void glassFillingDelegate();
  /// <summary>
  /// Invoked once a pour's rise finishes. It may be null.
  /// </summary>
  public glassFillingDelegate waterFillingDelegate;
  
  private int touchIndex = -1; 
  private bool hasBeenDragged;
  private Vector3 mouseTouchPoint;
  private Vector3 mouseDragPoint;
  private GameObject waterSprite;
  private SpriteRenderer waterSpriteRenderer;
  private Sprite juiceWater;
  private Sprite iceTeaWater;
  public float waterMovementPerSip;
  private int sipsRemaining;
  public int totalSips = 4;
  
  void Start () {
    sipsRemaining = totalSips;
    waterMovementPerSip = 10f;
    
    Transform[] transforms =  gameObject.GetComponentsInChildren<Transform>() ;
    
    foreach (Transform transform in transforms) {
      if(transform.gameObject.tag == "Finish") {
        waterSprite = transform.gameObject;
        break;
      }
    }
    
    if(waterSprite != null) {
      // Step size = vertical world distance from the glass to the liquid, divided by totalSips.
      // For example, liquid 2 units above the glass with 4 sips gives 0.5 per sip. Without a
      // tagged child the step stays 10.
      waterMovementPerSip = (-gameObject.transform.position.y + waterSprite.transform.position.y) / totalSips;
    }
    
		Sprite juice =  LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>(PicnicConstants.texturePath + "lemonade-Liquid");
		juiceWater = juice;
		
		Sprite iceTea = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>(PicnicConstants.texturePath + "ice-tea-Liquid");
		iceTeaWater = iceTea;

		waterSpriteRenderer = waterSprite.GetComponent<SpriteRenderer>();
  }
	
  void Update () {
  }
  
  void objectTapped(Hashtable table) {
    takeSip();
  }
  
  void takeSip() {
    Debug.Log(sipsRemaining);
    
    //there will be multiple sip
    if (sipsRemaining > 1) {
      int biteNumber = PlayerPrefs.GetInt("sipNumber");
      biteNumber++;
      string sound = "RWM_sip_0" + biteNumber;
      PicnicSoundManager.getSoundManager().playSoundEffect(sound);
      if (biteNumber == 4) {
        biteNumber = 0;
      }
      PlayerPrefs.SetInt("sipNumber", biteNumber);
    } else if (sipsRemaining == 1) {
      int biteNumber = PlayerPrefs.GetInt("slurpNumber");
      biteNumber++;
      string sound = "RWM_slurp_0" + biteNumber;
      PicnicSoundManager.getSoundManager().playSoundEffect(sound);
      if (biteNumber == 8) {
        biteNumber = 0;
      }
      PlayerPrefs.SetInt("slurpNumber", biteNumber);
      
      PicnicEventHandler.sharedHandlre().mainLayer.cupLayerGotEmpty();
    } else {
      int biteNumber = PlayerPrefs.GetInt("emptyNumber");
      biteNumber++;
      string sound = "RWM_ice_glassempty_0" + biteNumber;
      PicnicSoundManager.getSoundManager().playSoundEffect(sound);
      if (biteNumber == 2) {
        biteNumber = 0;
      }
      PlayerPrefs.SetInt("emptyNumber", biteNumber);
    }
    
    // The count drops before the coroutine starts, so the liquid falls to the new count times the
    // step.
    if (sipsRemaining > 0) {
      sipsRemaining--;
      StartCoroutine("removeOneSipWater");
    }
  }
  
  public void addWater(int jugType) {
    if(sipsRemaining < totalSips) {
			// Jug type 1 swaps in the lemonade liquid sprite, and any other type swaps in ice tea.
			// Nothing happens when the glass is already full.
			if (jugType == 1) {
				waterSpriteRenderer.sprite = juiceWater;
      } else {
				waterSpriteRenderer.sprite = iceTeaWater;
      }
			
			int biteNumber = PlayerPrefs.GetInt("pourNumber");
			biteNumber++;
			string sound = "RWM_jug_pour_0" + biteNumber;
			PicnicSoundManager.getSoundManager().playSoundEffect(sound);
			if (biteNumber == 2) {
				biteNumber = 0;
        }
			PlayerPrefs.SetInt("pourNumber", biteNumber);
		
			sipsRemaining++;
      StartCoroutine("addOneSipWater");
    }
  }
  
  IEnumerator removeOneSipWater() {
    // Lowers the liquid at two steps per second until it reaches the target level. It can pass the
    // target by up to one frame's movement.
    while(waterSprite.transform.localPosition.y > sipsRemaining * waterMovementPerSip) {
      waterSprite.transform.localPosition = new Vector3(waterSprite.transform.localPosition.x,
                                                        waterSprite.transform.localPosition.y - waterMovementPerSip * Time.deltaTime * 2f,
                                                        waterSprite.transform.localPosition.z);
      yield return null;
    }
    
    yield return null;
  }
  
  
  IEnumerator addOneSipWater() {
    // Raises the liquid the same way, then calls waterFinishedPouring.
    while(waterSprite.transform.localPosition.y < sipsRemaining * waterMovementPerSip) {
      waterSprite.transform.localPosition = new Vector3(waterSprite.transform.localPosition.x,
                                                        waterSprite.transform.localPosition.y + waterMovementPerSip * Time.deltaTime * 2f,
                                                        waterSprite.transform.localPosition.z);
      yield return null;
    }
    waterFinishedPouring();
    yield return null;
  }
  
  void waterFinishedPouring() {
    if(waterFillingDelegate != null) {
      waterFillingDelegate();
    }
    
  }
  
  /// <summary>
  /// True while at least one sip remains. canAddWater is true while the glass is below totalSips.
  /// </summary>
  public bool canTakeSip() {
    if (sipsRemaining > 0) {
      return true;
    }
    
    return false;
  }
  
  public bool canAddWater() {
    if (sipsRemaining < totalSips) {
      return true;
    }
    
    return false;
  }
}
