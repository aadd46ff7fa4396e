using UnityEngine;

/********
 * 
 * 	Script is attached to each Section which basically groups similar platforms..
 *	If there are four platform then there will be two sections so as to group similar platforms..
 *	Script counts the number of correct taps which have been made by child which will in turn invoke one of the celebratory animation..
 * 
 * ********/


public class CW_SectionController : MonoBehaviour {
	
	private int correctAnswerCount;												//	Count the correct answers made by child
	private int totalCorrectAnswerCount;										//	Track the number of correct taps before one of the celebratory animation is called
	
	void Start () {
		correctAnswerCount = 0;
	}
	public void setTotalAnswerCount(int newVal){
	
		totalCorrectAnswerCount = newVal;
	}
	/// <summary>
	/// Counts up to the total, and the next call resets to 0 instead, e.g. total 3 gives 1, 2, 3,
	/// 0. With total 0 every call resets.
	/// </summary>
	public void incrementCorrectAnswerCount(){
		if(correctAnswerCount < totalCorrectAnswerCount){
			correctAnswerCount++;
		} else {
		
			resetAnswerCount();
		}
	}
	public int getCorrectAnswerCount(){
		return correctAnswerCount;
	}
	public void resetAnswerCount(){
		correctAnswerCount = 0;
	}
	
}
