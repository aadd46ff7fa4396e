/*
 * Cross-fades the scene background between generated sprites and toggles a night sky overlay with
 * matching audio. Start gives bg1 and bg2 two different random textures, keeps bg1 as the current
 * background and destroys bg2. Each QuestionCompleteAnimation builds the next background just
 * behind the current one and fades it in while the current one fades out. iTween then calls
 * AnimationCompleted, which swaps the references. Once called, enableNightMode keeps rescheduling
 * itself and alternates between night and day.
 */
using UnityEngine;

public class SHW_Sky : MonoBehaviour {

	public Texture2D[] backgroundTextures;
	public GameObject bg1;
	public GameObject bg2; 
	public GameObject nightSky;

	public AudioClip backgroundSound;
	public AudioClip backgroundNightSound;

	private GameObject currentBG;	
	private int currentBGIndex;
	
	private GameObject CreateBackground( string name ){
		
		GameObject createdGameobject = null;

		string assetPath = "ShapeBuilding/Background/"+name;
		
		Material material = LoadLocalGame.getAssetAccordingToAvailableResource(assetPath) as Material;
		
		// Builds a 1365 by 800 sprite named after the background, then gives it the material
		// loaded from the ShapeBuilding/Background path.
		createdGameobject = createdGameobject.CreateSpriteWithSize( name , 1365f , 800f , false );
		createdGameobject.renderer.material = material;
		
		return createdGameobject;
	}
	
	public void QuestionCompleteAnimation(){
		// The index cycles 1, 2, 0, so starting from 0 the calls show bg2, bg3, bg1 and then
		// repeat.
		currentBGIndex++;

		if(currentBGIndex > 2){
			currentBGIndex = 0;
		}

		GameObject tempObject;
		
		switch(currentBGIndex){
		case 0:
			tempObject = CreateBackground("bg1");
			break;
		case 1:
			tempObject = CreateBackground("bg2");
			break;
		case 2:
			tempObject = CreateBackground("bg3");
			break;
		default:
			tempObject = CreateBackground("bg4");
			break;
		}
		
		tempObject.transform.parent = this.transform;
		// Places the new background one unit further along z than the current one.
		tempObject.transform.localPosition = currentBG.transform.localPosition + new Vector3(0, 0, 1f);
		// When the 2-second fade-in ends, iTween calls AnimationCompleted on this object with the
		// new background, so currentBG changes only after the fade.
		iTween.FadeTo(tempObject, iTween.Hash("time", 2.0 , "alpha" , 1.0 , "oncomplete" , "AnimationCompleted" , "oncompletetarget" , this.gameObject , "oncompleteparams" , tempObject));
		iTween.FadeTo(currentBG, iTween.Hash("time", 2.0 , "alpha" , 0.0));
	}
	
	void AnimationCompleted( GameObject tempObject ){
		Destroy(currentBG);
		currentBG = tempObject;
	}
	
	// Use this for initialization
	void Start () {

		// Random.Range with ints excludes the maximum, so the indices run 0 to 3 and
		// backgroundTextures needs four entries; the loop redraws until the two indices differ.
		int takeOne = Random.Range(0,4);
		int takeTwo = Random.Range(0,4);

		while(takeOne == takeTwo){
			takeTwo = Random.Range(0,4);
		}

		bg1.renderer.material.mainTexture = backgroundTextures[takeOne];
		bg2.renderer.material.mainTexture = backgroundTextures[takeTwo];

		currentBG = bg1;
		Destroy(bg2);

		audio.clip = backgroundSound;

		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void enableNightMode(){

		// An alpha of exactly zero means the night sky is hidden: fade it in over 5 seconds,
		// toggle back in 15 seconds, and switch to night audio after 2 seconds.
		if(nightSky.renderer.material.color.a == 0){
			iTween.FadeTo(nightSky, 1, 5);
			Invoke("enableNightMode",15);

			audio.clip = backgroundNightSound;
			audio.PlayDelayed(2);

		}else{
			// Otherwise fade it out over 5 seconds after a 1-second delay and toggle again in 20
			// seconds.
			iTween.FadeTo(nightSky, iTween.Hash("alpha",0,"time",5.0, "delay",1));
			Invoke("enableNightMode",20);

			audio.clip = backgroundSound;
			audio.PlayDelayed(2);
		}
	}
}
