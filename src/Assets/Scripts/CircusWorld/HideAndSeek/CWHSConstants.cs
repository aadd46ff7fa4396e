/*
 * Static helpers that convert a boxed number or numeric string to float and return an ArrayList's
 * elements in random order.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Linq;

	public class CWHSConstants : MonoBehaviour 
	{  
		#region STATICMETHODS
		public static float GetAsFloat(object theObject)
		{
			if( theObject == null )
				return 0f;
			if( theObject.GetType() == typeof(int) )
				return (int)theObject;
			else if( theObject.GetType() == typeof(long) )
				return (long)theObject;
			else if( theObject.GetType() == typeof(float) )
				return (float)theObject;
			else if( theObject.GetType() == typeof(double) )
				return (float)((double)theObject);
			
			// Any type not matched above is cast to string and parsed with float.Parse, which
			// follows the current culture.
			return float.Parse((string)theObject);
		}

		/// <summary>
		/// Items are moved out of the input one random pick at a time, so the caller's list is left
		/// empty.
		/// </summary>
		public static ArrayList shuffleList(ArrayList myArray)
		{
			ArrayList result = new ArrayList();
			while (myArray.Count > 0){
				int i = UnityEngine.Random.Range(0, myArray.Count);
				result.Add(myArray[i]);
				myArray.RemoveAt(i);
			}
			return result;
		}
		#endregion
	}
