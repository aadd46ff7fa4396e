using UnityEngine;

/********
* 
* 	Script is attached to each Object which needs to be sorted
*
*	Script to handle the animation of the object.
* 
********/

public class CW_ObjectsController : MonoBehaviour {

	private AnimationClip wiggleClip;					//	Animation clip that wiggles Object
	private AnimationClip heartBeatClip;				//	Animation clip that plays heart beat animation
	
	private float scaleYDown = 0.8f, scaleYUp = 1.1f, scaleYNormal = 1f;
	private float scaleXDown = 1.2f, scaleXUp = 0.8f, scaleXNormal = 1f;
	
	public Vector3 originalPos;							//	When dropping the Object to one of the platforms, its need to spring back to its original posotion is there is a wrong matching of Object
	
	public string representingLetter;					//	Each Object has a letter which it represents
	
	public GameObject myChildObj;						//	Each object is a 2D GameObject which has another object attached to this as its child. using it to separate Object from the text attached to it..
	
	/// <summary>
	/// Child starts from whatever alpha and scale the prefab has and eases to full alpha and 145.5
	/// scale; stopHeartBeatAnim restores this same scale.
	/// </summary>
	void Awake(){
		myChildObj = gameObject.transform.FindChild("Object").gameObject;
		iTween.FadeTo(myChildObj, 1, 0.75f);
		iTween.ScaleTo(myChildObj, new Vector3(145.5f,145.5f,1f), 0.75f);
		heartBeatClip = LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.animationsPath) + "heartBeatAnim") as AnimationClip;
		// Heart beat begins one second after spawn and then keeps itself going.
		Invoke("heartBeatAnimOnObject", 1f);
	}
	//	This method is been called from CW_GameController class to in order to set the proper letter of the Object..
	public void setRepLetterForObject(string letter){
		representingLetter = letter;
	}
	//	There are textures for each Object. Each has a generic name in introductory level...
	public void setPropertiesOfObject(string nameObj, string textureName){
		gameObject.name = nameObj;
		myChildObj.name = nameObj;
		
		// Captured when properties are set, so the object must already be at its resting spot by
		// then; a wrong drop springs back here.
		originalPos = gameObject.transform.position;
		
		
		myChildObj.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_Constants.assetsPathAccordingToIndex(CW_Constants.objectsPath) + textureName) as Texture;
	}
	
	/// <summary>
	/// Factors are relative to the scale at call time, not at tween start. Calls made in one frame
	/// all read the same scale, so each target is a multiple of the original, e.g. 0.8 on Y then
	/// 1.1 then 1.0.
	/// </summary>
	void setScaleAnim(float delay, float time, float scaleX, float scaleY){
		Vector3 origScale = gameObject.transform.localScale;
		iTween.ScaleTo(gameObject, iTween.Hash("delay",delay,"scale",new Vector3(origScale.x * scaleX,origScale.y * scaleY,1f),"time",time ,"easetype",iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Reschedules itself every second, so it loops until CancelInvoke in stopHeartBeatAnim; the
	/// clip is added again on each pass.
	/// </summary>
	void heartBeatAnimOnObject(){
		myChildObj.animation.AddClip(heartBeatClip, "heartBeatAnim");
		myChildObj.animation.clip = heartBeatClip;
		myChildObj.animation.Play("heartBeatAnim");
		Invoke("heartBeatAnimOnObject", 1);
	}
	public void playHeartBeatAnim(){
		// A second call while the loop runs starts another schedule; CancelInvoke by name clears
		// all of them.
		Invoke("heartBeatAnimOnObject", 0f);
	}
	public void stopHeartBeatAnim(){
		myChildObj.animation.Stop("heartBeatAnim");
		// Stopping leaves the child mid-beat, so its scale is forced back to the Awake value.
		myChildObj.transform.localScale = new Vector3(145.5f,145.5f,1f);
		CancelInvoke("heartBeatAnimOnObject");
	}
	
	//	No wiggling as per new requirements of the game...
	public void objectCelebrationAnim(){
		// Clears earlier tweens so the squash steps and the hop start from rest.
		iTween.Stop(gameObject);
		setScaleAnim(0f, 0.04f, scaleXDown, scaleYDown);
		setScaleAnim(0.04f, 0.03f, scaleXUp, scaleYUp);
		setScaleAnim(0.09f, 0.03f, scaleXNormal, scaleYNormal);
		
		setScaleAnim(0.37f, 0.04f, scaleXDown, scaleYDown);
		setScaleAnim(0.41f, 0.03f, scaleXNormal, scaleYNormal);
		// Hops up 20 in 0.25 s; objectMovement_B then drops 20 from where it landed.
		objectMovement(0f,0.25f, 0, 20);
	}
	void objectMovement(float delay,float time, float xShift, float yShift){
		Vector3 origPos = gameObject.transform.position;
		iTween.MoveTo(gameObject, iTween.Hash("delay",delay,"position",new Vector3(origPos.x + xShift,origPos.y + yShift,origPos.z),"time",time  ,"onComplete","objectMovement_B","oncompletetarget",gameObject,"easetype",iTween.EaseType.linear));
		
	}
	void objectMovement_B(){
		Vector3 origPos = gameObject.transform.position;
		// Relative to the current position, so the net shift is zero only if the upward move
		// finished.
		iTween.MoveTo(gameObject, iTween.Hash("delay",0.03f,"position",new Vector3(origPos.x,origPos.y + -20,origPos.z),"time",0.15f  ,"easetype",iTween.EaseType.linear));
	}
	public void setTextStatus(){
		CW_GameController gameCtrl	 = Camera.main.camera.GetComponent<CW_GameController>();
		GameObject txtObj 	 = gameObject.transform.FindChild("ObjectText").gameObject;
		gameCtrl.setTextActice(txtObj, true);
	}
	
	public void wiggleObjectOnTap()
	{ 
	} 
	
	//	Play when Plane drops some other Object
	public void playFallingObjectAnimation(Vector3 position){
		// Target is 150 units below and 50 lower in z than the drop point; the move takes 1 s
		// while the tilt takes 0.7 s.
		Vector3 moveToPos = new Vector3(position.x,position.y - 150,position.z - 50);
		iTween.FadeTo(gameObject, 0.5f, 0.5f);
		iTween.RotateTo(gameObject, iTween.Hash("rotation",new Vector3(0,0,-25),"time",0.7f  ,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(gameObject, iTween.Hash("position",moveToPos,"time",1f  ,"onComplete","destroyMyObject","oncompletetarget",gameObject,"oncompleteparams",gameObject,"easetype",iTween.EaseType.linear));
	}
	/// <summary>
	/// Receives the GameObject passed through oncompleteparams; any other type fails the cast.
	/// </summary>
	public void destroyMyObject(Object me){
		GameObject obj = (GameObject)me;
        Destroy(obj);
	}
}
