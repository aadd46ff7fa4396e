/// <summary>
/// Peacock states, letter and matching types, plus static helpers: random capital letter, string
/// lookup in an ArrayList, shuffling, and float conversion.
/// </summary>
public enum MPPeacockState
{
	unknown,
	MPPeacockStateClose,
	MPPeacockStateOpen,
	MPPeacockStateOpenning,
	MPPeacockStateVanish,
	MPPeacockStateFlying,
	MPPeacockStateFlying2,
	MPPeacockStateIdle,
	MPPeacockStateBouncy
	
}
public enum MPPeacockLetterType
{
	MPPeacockLetterTypeCapital,
	MPPeacockLetterTypeSmall,
	MPPeacockLetterTypeBoth
}
public enum MPMatchingType
{
	MPMatchingCapitals,
	MPMatchingSmalls,
	MPMatchingBoth,
	MPMatchingCapitalToSmall
}

public static class MPConstants
{
	const string ALPHABET = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
	
	// A random capital letter.
	public static string GetLetter()
	{
		// Integer Range excludes its max, so the index runs 0 to 25.
		return ALPHABET[UnityEngine.Random.Range(0, ALPHABET.Length)].ToString();
	}
	
	public static bool arrayContainsString(System.Collections.ArrayList array, string text)
	{
		foreach(object each in array)
		{
			// Non-string items become null and never match; text itself must be non-null.
			if(text.Equals(each as string))
				return true;
		}
		return false;
	}
	
	public static System.Collections.ArrayList ShuffleList(System.Collections.ArrayList myArray)
	{
		System.Collections.ArrayList result = new System.Collections.ArrayList();
		// Drains myArray: the caller's list ends empty and the returned list holds its items in
		// random order.
		while (myArray.Count > 0){
			int i = UnityEngine.Random.Range(0, myArray.Count);
			result.Add(myArray[i]);
			myArray.RemoveAt(i);
		}
		return result;
	}
	
	public static float GetAsFloat(object theObject)
	{
		return AGGameState.GetAsFloat(theObject);
	}
}
