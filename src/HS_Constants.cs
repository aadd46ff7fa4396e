/*
 * Holds the Hide'n'Seek category id and its Resources folders and prefab paths, with a
 * float-conversion helper and a list shuffler.
 */
using UnityEngine;
using System.Collections;

	public class HS_Constants
	{
		public static int _JW_HS_CATID = 171;
		
		public static string _prefabs = "JW_HideNSeek/Prefabs/";
		public static string _animalPrefab = "JW_HideNSeek/Prefabs/Animal";
		public static string _refBubbleAnimalPrefab = "JW_HideNSeek/Prefabs/RefBubbleAnimal";
		public static string _animals = "JW_HideNSeek/Sprites/Animals/";
		public static string numberSp = "JW_HideNSeek/Sprites/Numbers/";
		public static string _narration_VO = "JW_HideNSeek/Sounds/Narration/";
		public static string _numbers = "JW_HideNSeek/Sounds/Numbers/";
		public static string _farmAnimals_Audio = "JW_HideNSeek/Sounds/Farm/";
		public static string _VO = "JW_HideNSeek/Sounds/VO/";
		
		public static float GetAsFloat(object theObject)
		{
			return AGGameState.GetAsFloat(theObject);
		}
		
		/// <summary>
		/// Takes a random remaining element each step until the input is empty, so the caller's
		/// list is cleared. An empty input returns an empty list.
		/// </summary>
		public static ArrayList ShuffleList(ArrayList myArray)
		{
			ArrayList result = new ArrayList();
			while (myArray.Count > 0){
				int i = UnityEngine.Random.Range(0, myArray.Count);
				result.Add(myArray[i]);
				myArray.RemoveAt(i);
			}
			return result;
		}
	}
