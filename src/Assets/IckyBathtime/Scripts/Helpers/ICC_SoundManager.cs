/*
 * A shared sound helper created lazily. SharedInstance builds it on first access, and
 * DestroySharedInstance clears the static field so that the next access builds a fresh one. Each
 * Play method picks one of two clips at random and passes its resource path to PlaySoundWithName,
 * which loads the clip through LoadLocalGame and plays it as a sound effect.
 */
using UnityEngine;

public class ICC_SoundManager
{
	private static ICC_SoundManager _singleton = null;
	public static ICC_SoundManager SharedInstance
	{
		get
		{
			if(_singleton == null)
			{
				_singleton = new ICC_SoundManager();
			}
			
			return _singleton;
		}
	}
	
	public void DestroySharedInstance()
	{
		_singleton = null;
	}
	
	public void PlaySoundWithName(string soundName)
	{
		// A null name plays nothing. The cast below throws if the loaded asset is not an
		// AudioClip.
		if(soundName == null)
			return;
		
		AudioClip clip = (AudioClip)LoadLocalGame.getAssetAccordingToAvailableResource(soundName);
		BELLERO_SoundManager.playSFX(clip);
	}
	
	
	public void PlayClothChangeSound()
	{
		// The integer overload excludes the upper bound, so the result is 0 or 1 and each clip has
		// an even chance; the same holds in the methods below.
		int randomNumber = Random.Range(0, 2);
		
		if(randomNumber == 1)
		{
			PlaySoundWithName("ICC/Sounds/Sfx/IC_shirt");
		}
		else
		{
			PlaySoundWithName("ICC/Sounds/Sfx/IC_shirt_b");	
		}
	}
	
	public void PlayIntroSound()
	{
		int randomNumber = Random.Range(0, 2);
		
		if(randomNumber == 1)
		{
			PlaySoundWithName("ICC/Sounds/Voiceovers/icky_dressup_intro_1");
		}
		else
		{
			PlaySoundWithName("ICC/Sounds/Voiceovers/icky_dressup_intro_2");
		}
	}
	
	
	public void PlayCharacterCompleteSound()
	{
		int randomNumber = Random.Range(0, 2);
		
		if(randomNumber == 1)
		{
			PlaySoundWithName("ICC/Sounds/Sfx/IC_positive_win_1");
		}
		else
		{
			PlaySoundWithName("ICC/Sounds/Sfx/IC_positive_win_2");
		}
	}
	
	public void PlayBlinkSound()
	{
		int randomNumber = Random.Range(0, 2);
		
		if(randomNumber == 1)
		{
			PlaySoundWithName("ICC/Sounds/Sfx/blink_01");
		}
		else
		{
			PlaySoundWithName("ICC/Sounds/Sfx/blink_08");
		}
	}
	
	public void PlaySurpriseSound()
	{
		int randomNumber = Random.Range(0, 2);
		
		if(randomNumber == 1)
		{
			PlaySoundWithName("ICC/Sounds/Sfx/IC_VO_surprise01");
		}
		else
		{
			PlaySoundWithName("ICC/Sounds/Sfx/IC_VO_surprise02");
		}
	}
	
	public void PlaySmileSound()
	{
		int randomNumber = Random.Range(0, 2);
		
		if(randomNumber == 1)
		{
			PlaySoundWithName("ICC/Sounds/Sfx/IC_VO_laugh01");
		}
		else
		{
			PlaySoundWithName("ICC/Sounds/Sfx/IC_VO_laugh02");
		}
	}
	
}
