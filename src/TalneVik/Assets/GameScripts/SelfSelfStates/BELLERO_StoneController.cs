/*
 * Controls one stone sprite: on wake it hides its crack child and picks a random dull texture,
 * which Start applies. Other code can fade the stone with alpha or show a randomly chosen crack.
 */
using UnityEngine;

public class BELLERO_StoneController : MonoBehaviour
{
	public string[] crackTexture;
	public string[] stoneTexturesDull;
	private string selectedTexture;
	GameObject crack;

	void Awake ()
	{
        
		// Assumes a child named "Stone_Crack"; the crack stays hidden until setCrackOnStones.
		crack = transform.FindChild ("Stone_Crack").gameObject;
		if (crack.activeSelf)
            crack.SetActive (false);
		
		crackTexture = new string[2]{"Stone-crack","Stone-crack01"};
		
		stoneTexturesDull =  new string[6]{"Stone01","Stone02","Stone03","Stone04","Stone05","Stone06"};
		
		// Integer Range excludes 6, so indices 0 to 5 cover all six textures.
		selectedTexture = stoneTexturesDull [Random.Range (0, 6)];
	}
	
	void Start ()
	{
		setTextureOnStones ();
	}
	
	void setTextureOnStones ()
	{
	 	renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource (BELLERO_Constants._stonesTexturePath+selectedTexture) as Texture;
  	}
	
	public void setTextureWithLowOpacity ( float alpha )
	{
        renderer.material.color = new Color (1.0f, 1.0f, 1.0f,alpha);
	}
	
	public void setTextureWithHighOpacity ()
	{
        renderer.material.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
	}
	
	public void setCrackOnStones ()
	{
		if (!crack.activeSelf)
			crack.SetActive (true);
		
		crack.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource (BELLERO_Constants._stonesTexturePath + crackTexture [Random.Range (0, 2)]) as Texture;
		Color tempColor = crack.renderer.material.color;
		// The crack is drawn at 70% opacity so the stone below still shows through.
		tempColor.a = 0.7f;
		crack.renderer.material.color = tempColor;
	}
}
