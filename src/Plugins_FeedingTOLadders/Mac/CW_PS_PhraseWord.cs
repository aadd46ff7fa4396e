/*
 * Holds a word's text, first letter and order within the phrase.
 */
using UnityEngine;

public class CW_PS_PhraseWord : MonoBehaviour {

	public string firstLetterOfWord;
	public bool isfirstLetterOfWord;

	public string word;

	public int wordSeqNumber;

	// Use this for initialization
	void Start () {
	
	}

}
