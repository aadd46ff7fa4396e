/*
 * Shared static helpers: one turns a boxed number of several types into a float, with null giving
 * 0, and the other returns a randomly reordered copy of an ArrayList.
 */
using UnityEngine;
using System;
using System.Collections;

public class MQConstants : MonoBehaviour {

	public static float GetAsFloat(object theObject) {
		if(theObject == null) {
			return 0;
		} else if(theObject.GetType() == typeof(Int32)) {
			return (int)theObject;
		} else if(theObject.GetType() == typeof(Int64)) {
			return (long)theObject;
		} else if(theObject.GetType() == typeof(System.Single)) {
			return (float)theObject;
		} else if(theObject.GetType() == typeof(int)) {
			return (int)theObject;
		} else if(theObject.GetType() == typeof(double)) {
			return (float)(double)theObject;
		} else {
			return (float)theObject;
		}
	}
	
	public static ArrayList shuffleList(ArrayList myArray) {
		ArrayList tempArray = new ArrayList();
		// Each pass moves one random remaining element, so the input list ends up empty and the
		// returned list holds every element in random order.
		while(myArray.Count > 0) {
			int index = UnityEngine.Random.Range(0, myArray.Count);
			tempArray.Add(myArray[index]);
			myArray.RemoveAt(index);
		}
		return tempArray;
	}
}
