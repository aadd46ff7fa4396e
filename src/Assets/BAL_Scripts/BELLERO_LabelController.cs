/*
 * Trigger on a pillar label that stays disabled until enableLabelCollider is called. When Olly's
 * collider enters, it stores this label's number on him, queues the matching number voice-over and
 * has the game controller strip colliders from the parent pillar. Leaving the trigger stops the
 * voice-over.
 */
using UnityEngine;
using System.Collections.Generic;

public class BELLERO_LabelController : MonoBehaviour {
	public string myLabelNumber = string.Empty;
	
	void Awake()
	{
		disableLabelCollider();
	}
	public void enableLabelCollider()
	{
		collider.enabled = true;
	}
	
	public void disableLabelCollider()
	{
		collider.enabled = false;
	}						
	
	void OnTriggerEnter(Collider col)
	{
		BELLERO_OllyAnimations ollyComponent = col.gameObject.GetComponent<BELLERO_OllyAnimations>();
		ollyComponent.currentPillarName = int.Parse(myLabelNumber);
		playPillarNumberSound();
		BELLERO_GameController gameCtrl = Camera.main.GetComponent<BELLERO_GameController>();
		gameCtrl.removeAllCollidersFromSpecificPillar(transform.parent.name);
	}
	
	void OnTriggerExit(Collider col)
	{
		myLabelNumber ="0";
		BELLERO_SoundManager.stopAudioList();
	}

	void playPillarNumberSound()
	{
		BELLERO_SoundManager.playAudioList(new List <AudioClip> (){LoadLocalGame.getAssetAccordingToAvailableResource(BELLERO_Constants._soundsPath + "number_" + myLabelNumber) as AudioClip});
		// The number resets to "0" once the sound is queued, so it must be set again before
		// another entry can report a real pillar.
		myLabelNumber ="0";
	}
}
