using UnityEngine;

// The reward picture Olly's wand brings out after a set of upper case letters (the object the letter stands for),
// on the model of TLC_RewardImage: it grows to the picture's size and then pulsates.
public class TAAlphabetObject : MonoBehaviour {

	public void setInActive ()
	{
		iTween.Stop(gameObject);
		gameObject.SetActive(false);
	}

	public void setObject (string letter)
	{
		transform.localScale = new Vector3(20,20,1);
		Texture2D texture = LoadLocalGame.getAssetAccordingToAvailableResource ("CWTracingABC/Sprites/Objects/"+letter+"-hd") as Texture2D;

		if(AGUtility.UseHDAssets())
		{
			iTween.ScaleTo(gameObject,iTween.Hash("scale", new Vector3(texture.width/2,texture.height/2,1),"time", 0.7f,
			                                      "oncomplete","PulsateAlphabetObject", "easetype", iTween.EaseType.linear));
		}
		else
		{
			iTween.ScaleTo(gameObject,iTween.Hash("scale", new Vector3(texture.width,texture.height,1),"time", 0.7f,
			                                      "oncomplete","PulsateAlphabetObject", "easetype", iTween.EaseType.linear));
		}
		transform.renderer.material.mainTexture = texture;
	}

	public void PulsateAlphabetObject ()
	{
		Vector3 _alphabetObject = gameObject.transform.localScale;
		_alphabetObject.x *=1.1f;
		_alphabetObject.y *=1.1f;
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", _alphabetObject, "time", 0.7f,
		                                         "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}
}
