/*
 * Base MonoBehaviour for the game's letter characters. It declares virtual animation and texture
 * hooks whose bodies do nothing here, so a derived component overrides only the ones it needs. It
 * also has one shared helper that turns a letter into a spotlight factor. idleAnim is static, so
 * every instance shares one value.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class CW_WSBCharacterMainScript:MonoBehaviour {
    static public bool idleAnim = false;
    public Vector3 CharPosition;
    public bool characterCheck;
    public String importedLetterGlobal;

    // Use this for initialization
    private void Start() {
        
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
    
    public virtual void trayEffect(GameObject ob,int iterationNo,int totalChar){
    }

    public virtual void setCharacterTexture(String importedLetter,String colors){
        
    }

    public virtual void idle(){
        
    }
    public virtual void changeMaterial(){
    }
    public virtual void selectAnimation(ArrayList myArray,string completeWord,int discriminator,int parentDiff,string firstHalf){
        
        return;
    }
    public virtual void unselectObj(){
        
    }
    public virtual void endingLetters(ArrayList myArray,int countLength){
     
    }
    public virtual void skew(int discriminator){
      
    }
    public virtual void lookEitherSide(int discriminator){
      
    }
    public virtual void spotlightDestroyEnd(){
        
    }
    /// <summary>
    /// Reads the text of ob's TextMesh, so ob must carry that component; letters fall into four
    /// groups, each with its own factor.
    /// </summary>
    public float spotlightFactor(GameObject ob){
        String importedLetter=ob.GetComponent<TextMesh>().text.ToString();
        float returnFactor=0;
        // Comparisons are exact and case-sensitive, so "M", a space or a multi-letter string
        // misses every branch and returns 0.
        if(importedLetter=="m" || importedLetter=="w"){
            returnFactor=0.083333336f;
        }else if(importedLetter=="i" || importedLetter=="l"){
            returnFactor=0.03125f;
        }else if(importedLetter=="f" || importedLetter=="j" || importedLetter=="t"){
            returnFactor=0.03846154f;
        }else if(importedLetter=="a" || importedLetter=="b" || importedLetter=="c" || importedLetter=="d" || importedLetter=="e" || importedLetter=="g" || importedLetter=="h" || importedLetter=="k" || importedLetter=="n" || importedLetter=="o" || importedLetter=="p" || importedLetter=="q" || importedLetter=="r" || importedLetter=="s" || importedLetter=="u" || importedLetter=="v" || importedLetter=="x" || importedLetter=="y" || importedLetter=="z"){
            returnFactor=0.055555556f;
          }
        return returnFactor;
    }
}
