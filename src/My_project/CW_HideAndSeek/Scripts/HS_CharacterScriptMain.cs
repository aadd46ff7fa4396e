/*
 * Base component for the hide-and-seek characters, holding the shared letter object, placed
 * position and answered flag. Its virtual hooks are empty, so any character that does not override
 * one gets a no-op.
 */
using UnityEngine;
using System.Collections;

public class HS_CharacterScriptMain : MonoBehaviour {
	
	/// <summary>
	/// Text object whose TextMesh the subclasses set to the imported letter.
	/// </summary>
	public GameObject letter;
	public Vector3 originalCharacterPos;
	public bool isAnswered;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public virtual void setCharacterTexture(Hashtable Allcharcters, Hashtable hidingSpots, int randCharacters, string importedLetter, int Positions, Hashtable RGB_Values){
		
		

	}
	
	public virtual void idle (){
		
	}
	
	public virtual void yesAnimation(){
		
	}
	
	
	public virtual void noAnimation (){
	
	}
	
	public virtual void playCelebrationSound(){
		
	}
	
	public virtual void setCharColor (int colorSel, Hashtable RGB_Values){
		
	}
	
}
