/*
 * Lists the bubble sizes that divide a target fish count evenly, as decimal strings in ascending
 * order for a caller to parse; only targets 1 to 10 have entries.
 */
using UnityEngine; 
using System.Collections;
 

public class FWOBM_BubbleMultiSizes {
	
	/// <summary>
	/// Holds no state; the constructor does nothing.
	/// </summary>
	public FWOBM_BubbleMultiSizes () {
	
	}
	
	/// <summary>
	/// Returns the divisors of _requiredNumber: 6 gives "1", "2", "3", "6" and 7 gives "1", "7".
	/// Entries are strings such as "2", not boxed ints, so callers must convert them.
	/// </summary>
	public ArrayList FishCombinationRequired(int _requiredNumber)
	{
		string stringOne = "" + 1;
		
		string stringTwoA = "" + 1; 
		string stringTwoB = "" + 2; 
		
		string stringThreeA = "" + 1; 
		string stringThreeB = "" + 3; 
		
		string stringFourA = "" + 1;
		string stringFourB = "" + 2; 
		string stringFourC = "" + 4; 
		
		string stringFiveA = "" + 1; 
		string stringFiveB = "" + 5; 
		
		string stringSixA = "" + 1; 
		string stringSixB = "" + 2; 
		string stringSixC = "" + 3; 
		string stringSixD = "" + 6; 
		
		string stringSevenA = "" + 1; 
		string stringSevenB = "" + 7; 
		
		string stringEightA = "" + 1;
		string stringEightB = "" + 2; 
		string stringEightC = "" + 4; 
		string stringEightD = "" + 8; 
		
		string stringNineA = "" + 1;
		string stringNineB = "" + 3; 
		string stringNineC = "" + 9; 
		
		string stringTenA = "" + 1;
		string stringTenB = "" + 2; 
		string stringTenC = "" + 5; 
		string stringTenD = "" + 10; 
		
		ArrayList collectionOfNeededBubbles = new ArrayList();
		// Targets outside 1 to 10, including 0 and negatives, hit default and get an empty list,
		// never null.
		switch (_requiredNumber) {
		case 1:
			collectionOfNeededBubbles.Add(stringOne);
			break;
		case 2:
			collectionOfNeededBubbles.Add(stringTwoA);
			collectionOfNeededBubbles.Add(stringTwoB);
			break;
		case 3:
			collectionOfNeededBubbles.Add(stringThreeA);
			collectionOfNeededBubbles.Add(stringThreeB);
			break;
		case 4:
			collectionOfNeededBubbles.Add(stringFourA);
			collectionOfNeededBubbles.Add(stringFourB);
			collectionOfNeededBubbles.Add(stringFourC);
			break;
		case 5:
			collectionOfNeededBubbles.Add(stringFiveA);
			collectionOfNeededBubbles.Add(stringFiveB);
			break;
		case 6:
			collectionOfNeededBubbles.Add(stringSixA);
			collectionOfNeededBubbles.Add(stringSixB);
			collectionOfNeededBubbles.Add(stringSixC);
			collectionOfNeededBubbles.Add(stringSixD);
			break;
		case 7:
			collectionOfNeededBubbles.Add(stringSevenA);
			collectionOfNeededBubbles.Add(stringSevenB);
			break;
		case 8:
			collectionOfNeededBubbles.Add(stringEightA);
			collectionOfNeededBubbles.Add(stringEightB);
			collectionOfNeededBubbles.Add(stringEightC);
			collectionOfNeededBubbles.Add(stringEightD);
			break;
		case 9:
			collectionOfNeededBubbles.Add(stringNineA);
			collectionOfNeededBubbles.Add(stringNineB);
			collectionOfNeededBubbles.Add(stringNineC);
			break;
		case 10:
			collectionOfNeededBubbles.Add(stringTenA);
			collectionOfNeededBubbles.Add(stringTenB);
			collectionOfNeededBubbles.Add(stringTenC);
			collectionOfNeededBubbles.Add(stringTenD);
			break;
		default:
			break;
		}
		return collectionOfNeededBubbles;		
	}	
}
