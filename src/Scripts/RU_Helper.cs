/*
 * Static extension helpers for game objects and lists. They include single-axis setters for
 * position, local position and scale that return the same object for chaining, and screen-to-world
 * conversion and picking through Camera.main. They also cover text and digit parsing and in-place
 * shuffling.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public static class RU_Helper
{
	/// <summary>
	/// Transform positions are value types, so the whole vector is rebuilt with one axis replaced
	/// and written back.
	/// </summary>
	public static GameObject UpdateX(this GameObject obj, float x)
	{
		obj.transform.position = new Vector3(x, obj.transform.position.y, obj.transform.position.z);
		return obj;
	}

	public static GameObject UpdateLocalX(this GameObject obj, float x)
	{
		obj.transform.localPosition = new Vector3(x, obj.transform.localPosition.y, obj.transform.localPosition.z);
		return obj;
	}
	
	public static GameObject UpdateY(this GameObject obj, float y)
	{
		obj.transform.position = new Vector3(obj.transform.position.x, y, obj.transform.position.z);
		return obj;
	}

	public static GameObject UpdateLocalY(this GameObject obj, float y)
	{
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, y, obj.transform.localPosition.z);
		return obj;
	}

	public static GameObject UpdateZ(this GameObject obj, float z)
	{
		obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, z);
		return obj;
	}

	public static GameObject UpdateLocalZ(this GameObject obj, float z)
	{
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, z);
		return obj;
	}

	public static GameObject UpdateScaleX(this GameObject obj, float x)
	{
		obj.transform.localScale = new Vector3(x, obj.transform.localScale.y, obj.transform.localScale.z);
		return obj;
	}

	public static GameObject UpdateScaleY(this GameObject obj, float y)
	{
		obj.transform.localScale = new Vector3(obj.transform.localScale.x, y, obj.transform.localScale.z);
		return obj;
	}

	public static GameObject UpdateScaleZ(this GameObject obj, float z)
	{
		obj.transform.localScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, z);
		return obj;
	}

	public static Vector3 GetVector3FromString(string text)
	{
		char[] delimiterChars = {',' };
		System.Console.WriteLine("Original text: '{0}'", text);
		
		string[] words = text.Split(delimiterChars);
		System.Console.WriteLine("{0} words in text:", words.Length);
		
		// "1,2,3" yields (1, 2, 3); any other count of comma parts yields Vector3.zero, while a
		// non-numeric part makes float.Parse throw.
		if (words.Length == 3) 
		{
			Vector3 vector = new Vector3(float.Parse(words[0]), float.Parse(words[1]), float.Parse(words[2]));
			return vector;
		}
		
		return Vector3.zero;
	}

	public static ArrayList ConvertStringArrayListToInt(this ArrayList list)
	{
		ArrayList ntemp = new ArrayList(list.Count);

		// Each item must be a string or the loop's cast throws; the caller's list is left
		// unchanged and a new list is returned.
		foreach (string s in list)
		{
			int n = int.Parse(s);
			ntemp.Add(n);
		}

		list = ntemp;

		return list;
	}
	
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		
		// Finds where the ray crosses the plane z = 0: origin z -10 with direction z 1 gives
		// distance 10. A ray parallel to that plane divides by zero.
		float iLastZ = -ray.origin.z / ray.direction.z;
		return (ray.GetPoint(iLastZ));
	}

	public static GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		// Returns the game object of the first 3D collider hit, or null when nothing is hit.
		if (Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}
		return null;
	}

	public static ArrayList GetIntArray(this int integer, int num)
	{
		List<int> intArray = new List<int>();
		
		// Collects digits least significant first and then reverses them: 405 gives 5, 0, 4 and
		// then 4, 0, 5. Zero or a negative num gives an empty list.
		for (; num > 0; num /= 10)
		{
			intArray.Add(num % 10);
		}
		intArray.Reverse();
		
		ArrayList numbers = new ArrayList(intArray);
		return numbers;
	}

	public static void Shuffle<T>(this IList<T> list){
		int n = list.Count;
		while (n > 1) {
			n--;
			// The integer Range excludes its upper bound, so k runs from 0 to n and each position
			// swaps with one at or before it.
			int k = UnityEngine.Random.Range(0, n + 1);
			T temp = list[k];
			list[k] = list[n];
			list[n] = temp;
		}
	}

	public static void Shuffle(this ArrayList array)
	{
		List<object> sharedList = new List<object> ();
		sharedList.AddRange (array.ToArray());
		sharedList.Shuffle ();
		// Clearing and refilling keeps the same ArrayList instance, so every holder of it sees the
		// shuffled order.
		array.RemoveRange (0, array.Count);
		array.AddRange (sharedList);
	}

	public static void PrintObjects(this ArrayList array)
	{
		for (int i = 0; i < array.Count; i++)
		{
			Debug.Log(array[i]);
		}
	}
}
