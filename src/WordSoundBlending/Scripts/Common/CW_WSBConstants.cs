/*
 * Static helpers for the blending game: reading numeric values from loaded data and shuffling
 * lists.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class CW_WSBConstants:MonoBehaviour {
	
    public static float GetAsFloat(object theObject){
        if (theObject == null)
			return 0;
		if (theObject.GetType() == typeof(int))
			return (int) theObject;
		if (theObject.GetType() == typeof(long))
			return (long) theObject;
		if (theObject.GetType() == typeof(float))
			return (float) theObject;
		if (theObject.GetType() == typeof(double))
			return (float) (double) theObject;
		// Any other value is treated as a string and parsed with the invariant culture, so "1.5"
		// reads the same under every device locale.
		return float.Parse( (string) theObject, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Empties the list passed in while building the shuffled one. Random.Range with ints excludes
    /// its upper bound, so each index stays within 0 to Count-1.
    /// </summary>
    public static ArrayList shuffleList(ArrayList myArray) {
        ArrayList newList = new ArrayList();
        while(myArray.Count > 0){
            int randomIndex=Random.Range(0,myArray.Count);
            newList.Add(myArray[randomIndex]);
            myArray.RemoveAt(randomIndex);
        }
        return newList;
    }
}
