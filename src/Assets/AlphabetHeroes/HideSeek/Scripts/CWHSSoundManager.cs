/*
 * Queues voice-over clips and plays one-off sound effects for the hide-and-seek game, using two
 * AudioSources that initializesources adds to this GameObject. Each voice method stops the voice
 * source, clears its clip, builds a new list of clips loaded by name and hands it to
 * playAudioList. Update then plays that list one clip at a time. Effects use the second source, so
 * an effect can overlap the voice-over, but a new effect cuts off the one still playing. Other
 * scripts reach the instance through getSoundManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CWHSSoundManager: MonoBehaviour {
	/// <summary>
	/// Pending voice-over clips, where index 0 is the clip playing or about to play. Each voice
	/// method replaces the whole list rather than appending to it.
	/// </summary>
	public List<AudioClip> currentClips;
	private AudioSource voiceOverSource;
	private AudioSource soundEffects;
	/// <summary>
	/// Reads the component off the object Camera.main returns, so this script must sit on the main
	/// camera.
	/// </summary>
	public static CWHSSoundManager getSoundManager(){
		return Camera.main.GetComponent<CWHSSoundManager>();
	}
	void Start () {
	
	}
	/// <summary>
	/// Must run before the first Update, since Update reads voiceOverSource every frame.
	/// </summary>
	public void initializesources(){
		this.voiceOverSource = this.AddAudio(null,false,false,1.0f);
		this.soundEffects = this.AddAudio(null,false,false,1.0f);
	}
	void Update () {
		checkVoiceOverSource ();
	}
	/// <summary>
	/// While the voice source is silent, a source still holding the head clip means that clip has
	/// finished, so it is dropped and the new head is played. Example: with intro_a, word_letters
	/// and intro_b queued and the source clip cleared, intro_a matches nothing and plays. When it
	/// ends it is removed and word_letters starts, and so on until the list is empty.
	/// </summary>
	private void checkVoiceOverSource(){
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
	/// <summary>
	/// A null or empty list is ignored and the current list stays in place.
	/// </summary>
	private void playAudioList(List<AudioClip> clips){
		if(clips!=null && clips.Count>0){
			this.voiceOverSource.Stop();
			this.currentClips=clips;
		}
	}
	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake , float vol ) {
		AudioSource newAudio = (AudioSource) this.gameObject.AddComponent(typeof (AudioSource));	// add an audio source to gameObject
		newAudio.clip = clip; 													              // define the clip
		// set other aspects of the AudioSource here. 
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;													          // return the added audio source
	}
	/// <summary>
	/// Loads the clip on each call and restarts the shared effect source.
	/// </summary>
	public void playSoundEffect(string effect){
		this.soundEffects.clip=loadSound (effect);
		this.soundEffects.Play ();
	}
	public void playSoundEffectWithDelay(string effect,float delay){
		StartCoroutine (soundCoroutine(effect,delay));
	}
	IEnumerator soundCoroutine(string effect, float delay){
		yield return new WaitForSeconds(delay);
		this.playSoundEffect (effect);
	}
	private AudioClip loadSound(string clipName){
				return (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(string.Format("CW_HideAndSeek/Sounds/{0}",clipName));
	}
	public void startIntroductionSound(){
		// Clearing the clip before stopping means the new list's first entry cannot match the
		// stopped clip, so checkVoiceOverSource plays it instead of dropping it as finished. Every
		// voice method below begins with these same steps.
		this.voiceOverSource.clip = null;
		this.voiceOverSource.Stop ();
		this.currentClips = new List<AudioClip> ();
		this.currentClips.Add (this.loadSound ("hideseek_intro_1_a"));
		currentClips.Add (this.loadSound ("word_letters"));
		this.currentClips.Add (this.loadSound ("hideseek_intro_1_b"));
		this.playAudioList(this.currentClips);
	
		
	
	}
	public void effectBowAdjust(){
		this.playSoundEffect("Oobloo_bow_final");
	}
	public void effectHatSpin(){
		this.playSoundEffectWithDelay("Oobloo_hat_spin_final",0.36666667f);
	}
	public void playWrongSound(string letter){
		this.voiceOverSource.clip = null;
		this.voiceOverSource.Stop ();
		this.currentClips = new List<AudioClip> ();
		// The int form of Random.Range excludes its upper bound, giving 1 to 10. Values 5 to 10
		// (six in ten) queue the single clip, and 1 to 4 queue a clip followed by the letter's
		// name.
		int count=UnityEngine.Random.Range(1,11);
		if(count>=5){
			this.currentClips.Add (this.loadSound ("all_wrong_2"));
		}else{
		
			this.currentClips.Add (this.loadSound ("all_wrong_1"));					
			this.currentClips.Add (this.loadSound (string.Format("letter_{0}",letter)));
		}
		this.playAudioList (this.currentClips);
	}
	public void correctLettersound(string letter,int count){
		this.voiceOverSource.clip = null;
		this.voiceOverSource.Stop ();
		this.currentClips = new List<AudioClip> ();
		if(count==0){			
			this.currentClips.Add (this.loadSound (string.Format("letter_{0}",letter)));	
		}else{
			this.currentClips.Add (this.loadSound (string.Format("letter_{0}",letter)));
		}
		
		this.playAudioList (this.currentClips);
	}
	public void celebrationSound(){
		this.voiceOverSource.clip = null;
		this.voiceOverSource.Stop ();
		this.currentClips = new List<AudioClip> ();
		
		this.currentClips.Add (this.loadSound ("all_praise_3"));		
		this.playAudioList (this.currentClips);
		// The praise voice-over and this effect play together because they use separate sources.
		this.playSoundEffect ("hideandseek_win_new");
	}
	public void characterCelebrationSound(int character){
		this.voiceOverSource.clip = null;
		this.voiceOverSource.Stop ();
		this.currentClips = new List<AudioClip> ();
		// Characters 1 and 3 get cute clip 1, 2 or 3, characters 2 and 5 get 6 or 7, and character
		// 4 always gets 4. Any other value queues nothing, so playAudioList ignores the empty list
		// and the voice-over stays stopped.
		switch(character){
			case 1:
				int randCelebStep1=UnityEngine.Random.Range(1,4);
				this.currentClips.Add (this.loadSound (string.Format("HideandSeek_minion_cute_{0}",randCelebStep1)));
				break;
			case 2:
				int randCelebStep2=UnityEngine.Random.Range(6,8);
				this.currentClips.Add (this.loadSound (string.Format("HideandSeek_minion_cute_{0}",randCelebStep2)));
				break;
			case 3:
				int randCelebStep3=UnityEngine.Random.Range(1,4);
				this.currentClips.Add (this.loadSound (string.Format("HideandSeek_minion_cute_{0}",randCelebStep3)));
				break;
	
			case 4:
				int tempStep=4;
				this.currentClips.Add (this.loadSound (string.Format("HideandSeek_minion_cute_{0}",tempStep)));
				break;
			   
			case 5:	
				int randCelebStep4=UnityEngine.Random.Range(6,8);			
				this.currentClips.Add (this.loadSound (string.Format("HideandSeek_minion_cute_{0}",randCelebStep4)));				
				break;
		}
		
		this.playAudioList (this.currentClips);
	}
	public void hintSound(string letter){
		this.voiceOverSource.clip = null;
		this.voiceOverSource.Stop ();
		this.currentClips = new List<AudioClip> ();
		// Same 60/40 split as playWrongSound: 5 to 10 gives the idle line saying whether the
		// letter is big or small, and 1 to 4 gives the letter name with its phoneme sound.
		int count=UnityEngine.Random.Range(1,11);
		if(count>=5){
			this.currentClips.Add (this.loadSound ("hideseek_idle_1_a"));
			string tempString=(string)letter.Clone();
			tempString=tempString.ToLower();
			// A letter that changes when lower-cased is upper case: "B" differs from "b" and takes
			// letter_type_big, while "b" or a character with no case takes letter_type_small.
			if(!letter.Equals(tempString)){
				this.currentClips.Add (this.loadSound ("letter_type_big"));			
			}else{
				this.currentClips.Add (this.loadSound ("letter_type_small"));
			}
			this.currentClips.Add (this.loadSound (string.Format("letter_{0}",letter)));
			this.currentClips.Add (this.loadSound ("hideseek_idle_1_b"));		
		}else{
			this.currentClips.Add (this.loadSound (string.Format("letter_{0}",letter)));
			this.currentClips.Add (this.loadSound ("phonemes_info_2_a"));	
			this.currentClips.Add (this.loadSound (string.Format("sound_{0}",letter)));
			this.currentClips.Add (this.loadSound ("phonemes_info_2_b"));
		}
		this.playAudioList (this.currentClips);
	}

   public void merrySound(){
		this.voiceOverSource.clip = null;
		this.voiceOverSource.Stop ();
		this.currentClips = new List<AudioClip> ();
		this.currentClips.Add (this.loadSound ("hideandseek_toy_windup_new"));		
		this.playAudioList (this.currentClips);
	}
	public void jumpSound(){
		this.playSoundEffect("HideandSeek_minion_cute_crowd");
	}
	public void playFindLetterSound(string letter){
		this.voiceOverSource.clip = null;
		this.voiceOverSource.Stop ();
		this.currentClips = new List<AudioClip> ();
		string tempString=(string)letter.Clone();
		tempString=tempString.ToLower();
		this.currentClips.Add (this.loadSound ("all_find_todo_2"));	
		// Same case test as hintSound: the find prompt, then big or small, then the letter name.
		if(!letter.Equals(tempString)){
			this.currentClips.Add (this.loadSound ("letter_type_big"));			
		}else{
			this.currentClips.Add (this.loadSound ("letter_type_small"));
		}
		this.currentClips.Add (this.loadSound (string.Format("letter_{0}",letter)));
		this.playAudioList (this.currentClips);
		
		
	}
	
}
