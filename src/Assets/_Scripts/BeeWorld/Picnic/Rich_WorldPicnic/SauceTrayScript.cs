/*
 * Controls one sauce dish whose contents can be swapped. replaceSauceWithType saves the position,
 * turns off physics and fades the dish to 0.1 alpha. The iTween callback replaceSauce then lifts
 * the dish 10 units and either hands type 8 to the main layer or loads the named sprite and slides
 * back. When the slide finishes, enableBoxCollider turns physics back on. runZoomInOutAnimation
 * plays a punch-scale, and isZooming stops two from overlapping.
 */
using UnityEngine;
using System.Collections;

public class SauceTrayScript : MonoBehaviour 
{
	public int sauceType;
	public GameObject sauceLiquid;
	public Vector3 origionalPosition;
	
	private SpriteRenderer sauceLiquidRenderer;
	private bool isZooming;
	// Use this for initialization
	void Start () 
	{
		sauceLiquidRenderer = sauceLiquid.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void replaceSauceWithType(int _type)
	{
			sauceType = _type;
			// The position must be saved before replaceSauce moves the dish, because
			// runAppearingAnimation returns to it.
			origionalPosition = this.gameObject.transform.position;
			
			BoxCollider2D collider = this.gameObject.GetComponent<BoxCollider2D>();
			Rigidbody2D rigidBody = this.gameObject.GetComponent<Rigidbody2D>();
			// A kinematic trigger lets the hidden dish move without pushing or colliding with
			// anything.
			rigidBody.isKinematic = true;
			collider.isTrigger = true;
			
			iTween.FadeTo(this.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", this.gameObject, "oncomplete", "replaceSauce", "alpha", 0.1f));
	}
	
	public void runZoomInOutAnimation()
	{
		if(!isZooming)
		{
			isZooming = true;
			iTween.PunchScale(this.gameObject, iTween.Hash("time", 1.0f, "amount", this.gameObject.transform.localScale *1.3f, "oncompletetarget", this.gameObject, "oncomplete", "FinishedThrobbing"));
		}
	}
	
	void FinishedThrobbing()
	{
		isZooming = false;
	}
	
	private string getSauceNameForType(int sauceType_)
	{
		string file = string.Empty;
		switch(sauceType_)
		{
			// Types 3 and 7, and any value not listed, fall to the default "jam".
			case 0 : file="apple sauce"; break;
			case 1 : file="fresh salsa"; break;
			case 2 : file="jam"; break;
			case 4 : file="peanut sauce"; break;
			case 5 : file="sour cream"; break;
			case 6 : file="soy sauce"; break;
			case 8 : file="samosa-mix-chutney"; break;
			default : file = "jam"; break;
	    }
		return file;
	}
	
	private void replaceSauce()
	{
		this.gameObject.transform.Translate(new Vector3(0,10,0));
		
		if(sauceType == 8)
		{
			// Type 8 is handed to the main layer along with this tray; this branch neither loads a
			// sprite nor calls runAppearingAnimation.
			PicnicEventHandler.sharedHandlre().mainLayer.addNewSauceofType(sauceType, this);
		}
		else
		{
			string sauceName = getSauceNameForType(sauceType);
			string path = PicnicConstants.texturePath+sauceName;
			Debug.Log("Sauce name is:"+path);
			Sprite texture = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>(path);
			sauceLiquidRenderer.sprite = texture;
			runAppearingAnimation();
		}
	}
	
	private void objectTapped(Hashtable table)
	{
		PicnicSoundManager.getSoundManager().playSoundEffect("RWM_sauce_dip");
		runZoomInOutAnimation();
	}
	
	public void runAppearingAnimation()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("position", origionalPosition, "time", 0.5f, "oncompletetarget", this.gameObject, "oncomplete", "enableBoxCollider"));
		// The fade back to full alpha takes 0.1 s while the move takes 0.5 s, so the dish is
		// opaque for most of its return.
		iTween.FadeTo(this.gameObject, 1f, 0.1f);
	}
	
	public void enableBoxCollider()
	{
		BoxCollider2D collider = this.gameObject.GetComponent<BoxCollider2D>();
		collider.isTrigger = false;
		Rigidbody2D rigidBody = this.gameObject.GetComponent<Rigidbody2D>();
		rigidBody.isKinematic = false;
	}
}
