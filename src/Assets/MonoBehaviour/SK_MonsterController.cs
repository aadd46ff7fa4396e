/*
 * Judges collisions on a monster body: an object whose name matches the monster's, ignoring case,
 * counts as a correct hit and both are destroyed with effects, while any other collision counts as
 * wrong and plays a laugh.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_MonsterController : MonoBehaviour {

	void OnCollisionEnter (Collision col)
	{
		if(string.Compare(col.gameObject.name, gameObject.name, System.StringComparison.OrdinalIgnoreCase) == 0)
		{
			//Correct
		SK_Monster.correctAttempts ++;
        SK_Monster.totalAttempts ++;
			GameObject feather = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JW_SlingKing/Prefabs/FeatherPE")) as GameObject;
			feather.transform.position = gameObject.transform.position;
			AnimateStarIncrement( gameObject.transform.position );
			playSFX(SK_Constants._NEWSOUNDS + "armor-blownout");
			Destroy (feather, 5.0f);
			
			Destroy (col.gameObject.renderer.material);
			Destroy (col.gameObject);
			
			Destroy (gameObject.transform.renderer.rigidbody);
			// Removing the monster from SK_Monster.allMonsters before destroying it lets the
			// game's end check see the list empty.
			SK_Monster.allMonsters.Remove(gameObject);
			Destroy (gameObject);
		}else
		{
            SK_Monster.totalAttempts ++;
			//Wrong
			int randomNum = Random.Range(1, 5);
			playSFX(SK_Constants._NEWSOUNDS + "monster_laugh_0" + randomNum);
			Invoke("setWrongHitToIdle", 0.5f);
			
		}
	}
	/// <summary>
	/// Half a second after a wrong hit, this clears the velocity the collision left on the body.
	/// </summary>
	private void setWrongHitToIdle()
	{
		gameObject.rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
	}
	
	private void AnimateStarIncrement( Vector3 position )
	{
		AGGameState.AnimateStarFromPosition( position );
	}
	
	private void playSFX(string sfx)
	{
		AudioClip sfxAudio = null;
		sfxAudio = LoadLocalGame.getAssetAccordingToAvailableResource(sfx) as AudioClip;

		BELLERO_SoundManager.playSFX(sfxAudio);
	}
}
