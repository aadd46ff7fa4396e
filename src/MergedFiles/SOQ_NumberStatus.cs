/*
 * Holds one number's tallies of attempts and correct answers plus two flags. A static helper finds
 * the matching entry in a list of these records and adds a new result to it.
 */
using UnityEngine;
using System.Collections;

public class SOQ_NumberStatus
{
	public SOQ_NumberStatus(int number, int attempts, int corrects)
	{
		Number = number;
		Attempts = attempts;
		Corrects = corrects;
		IsMinThresholdAchived = false; 
		IsNumberOnScreen = false; 
	}
	
	public int Number { get; set; }
	public int Attempts { get; set; }
	public int Corrects { get; set; }

	public bool IsMinThresholdAchived { get; set; }

	public bool IsNumberOnScreen { get; set; }

	
	public void print()
	{
		Debug.Log("Number : "+Number+" Attempt : "+Attempts+" Corrects : "+Corrects);
	}
	
	
	
	//Updates availablity of the given number
	public static void UpdateStatus(ArrayList numbers, int number, int attempts, int correct, SOQ_QuestionData questionData)
	{
		// Scans in order and updates only the first entry whose Number matches, then stops; if
		// none matches, the list is left unchanged. Every element must be an SOQ_NumberStatus or
		// the cast throws.
		for(int i=0;i<numbers.Count;++i)
		{
			SOQ_NumberStatus s = (SOQ_NumberStatus)numbers[i];
			if(s.Number==number)
			{
				s.Attempts+=attempts;
				s.Corrects+=correct;
				
				
				// Any correct answer takes the number off screen, e.g. correct 1 sets
				// IsNumberOnScreen to false.
				if(correct>0)
				{
					s.IsNumberOnScreen=false;
				}
				if(s.Attempts>=questionData.MinQ)
				{
					float ss = (float)s.Corrects/(float)s.Attempts;
					ss*=100;
				}
				break;
			}
		}
	}
}
