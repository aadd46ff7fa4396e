using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Sound manager of Word Sound Blending, on the Main Camera: queues voice-overs on one AudioSource and plays
// one-shot effects on another (the shape of CWHSSoundManager). Clips live in CW_WordSoundBlending/Sounds.
public class CW_WSBSoundManager : MonoBehaviour {
	public List<AudioClip> currentClips = new List<AudioClip> ();
	private AudioSource voiceOverSource;
	private AudioSource soundEffects;
	public static CW_WSBSoundManager getSoundManager(){
		return Camera.main.GetComponent<CW_WSBSoundManager>();
	}
	public void initializesources(){
		this.voiceOverSource = this.AddAudio(null,false,false,1.0f);
		this.soundEffects = this.AddAudio(null,false,false,1.0f);
	}
	void Update () {
		checkVoiceOverSource ();
	}
	private void checkVoiceOverSource(){
		if(this.voiceOverSource == null){
			return;
		}
		if(!this.voiceOverSource.isPlaying){
			if(this.currentClips.Count>0){
				if(this.voiceOverSource.clip==this.currentClips[0]){
					this.currentClips.RemoveAt(0);
				}
				if(this.currentClips.Count>0){
					this.voiceOverSource.clip=this.currentClips[0];
					this.voiceOverSource.Play();
				}
			}
		}
	}
	private void playAudioList(List<AudioClip> clips){
		if(clips!=null && clips.Count>0){
			this.voiceOverSource.clip = null;
			this.voiceOverSource.Stop();
			this.currentClips=clips;
		}
	}
	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake , float vol ) {
		AudioSource newAudio = (AudioSource) this.gameObject.AddComponent(typeof (AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}
	public void playSoundEffect(string effect){
		this.soundEffects.clip=loadSound (effect);
		this.soundEffects.Play ();
	}
	private AudioClip loadSound(string clipName){
		return (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("CW_WordSoundBlending/Sounds/{0}",clipName));
	}
	private void playVoiceOvers(params string[] clipNames){
		List<AudioClip> clips = new List<AudioClip> ();
		foreach(string clipName in clipNames){
			clips.Add (this.loadSound (clipName));
		}
		this.playAudioList (clips);
	}
	// "Join the friends to make a word"
	public void startIntroductionSound(string word){
		this.playVoiceOvers ("blending_intro_1");
	}
	// The sound of one chunk of the word (a tapped character)
	public void singleLetter(string chunk, string word){
		this.playVoiceOvers (string.Format("{0}_{1}",word,chunk));
	}
	// The sound of two chunks blended together (a joined pair)
	public void halfLetterSound(string chunkA, string chunkB, string word){
		this.playVoiceOvers (string.Format("{0}_{1}{2}",word,chunkA,chunkB));
	}
	// The whole word, once every chunk is joined
	public void completeLetterSound(string word){
		this.playVoiceOvers (string.Format("word_{0}",word));
	}
	public void sayWithMe(){
		this.playVoiceOvers ("blending_saywithme");
	}
	// Each chunk again while the finished word is shown
	public void singleWordSound(string chunk, string word){
		this.playVoiceOvers (string.Format("{0}_{1}",word,chunk));
	}
	public void celebrationSound(string word){
		this.playVoiceOvers (string.Format("word_{0}",word), "all_praise_3");
		this.playSoundEffect ("blending_win");
	}
	public void characterIdleSound(int characterNo){
		this.playSoundEffect (string.Format("SoundBlending_Character{0}_idle",characterNo));
	}
}
