/*
 * Holds one food's settings from the foodsdetail plist and keeps a lazily loaded static list of
 * all of them. loadData parses the file once into foodDataObjects. foodDataWithType and
 * foodDataWithSize call loadData first, then filter that shared list and fall back to a random
 * food when nothing matches. The constructor turns each plist dictionary's string fields into
 * numbers, a crumb code and a scaled sauce position.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using UnityEngine;

public class FoodDataObject
{
		public string foodName;
		public int foodType;
		public int foodUnitSize;
		public int crumsType;
		public int prefferredSauceType = -1;
		public float sauceScale;
		public Vector3 sauceLocation;
	
		/// <summary>
		/// Every field is read as a string and parsed, so a missing or non-numeric foodUnitSize,
		/// typeId or sauceScale makes the constructor throw; prefferedSauceType is optional and
		/// stays -1 when absent.
		/// </summary>
		public FoodDataObject(Hashtable foodData)
		{
				foodName = (string)foodData ["name"];
				foodUnitSize = int.Parse(((string)foodData ["foodUnitSize"]));
				foodType = int.Parse(((string)foodData ["typeId"]));

				string crumsTypeString = (string)foodData ["crumsType"];
				// Crumb codes: brown 0, red 1, green 2, juicy 4, and any other value 3.
				if (crumsTypeString == "brown")
				{
						crumsType = 0;
				} else if (crumsTypeString == "red")
				{
						crumsType = 1;
				} else if (crumsTypeString == "green")
				{
						crumsType = 2;
				} else if (crumsTypeString == "juicy")
				{
						crumsType = 4;
				} else
				{
						crumsType = 3;
				}
				sauceScale = float.Parse(((string)foodData ["sauceScale"]), CultureInfo.InvariantCulture);
				string sauceLocationString = ((string)foodData["sauceLocation"]);
		

				if (foodData.ContainsKey ("prefferedSauceType"))
				{
						prefferredSauceType = int.Parse(((string)foodData ["prefferedSauceType"]));
				}
				// Example: "{40,20}" loses its braces, splits into 40 and 20, and becomes (0.5,
				// 0.25, 0) after dividing by 80; a value without a comma throws on index 1.
				string cleanSauceLocationString = sauceLocationString.Replace("{", string.Empty);
				cleanSauceLocationString = cleanSauceLocationString.Replace("}", string.Empty);
				string[] sauceLocationArray = cleanSauceLocationString.Split(',');
				float sauceLocationX = float.Parse(sauceLocationArray[0], CultureInfo.InvariantCulture);
				float sauceLocationY = float.Parse(sauceLocationArray[1], CultureInfo.InvariantCulture);
				sauceLocation = new Vector3(sauceLocationX / 80f, sauceLocationY / 80f, 0);

		}
		
		/// <summary>
		/// Shared by all callers; null until loadData runs.
		/// </summary>
		public static List<FoodDataObject> foodDataObjects = null;
	
		//load the food data
		public static void loadData()
		{
				// Later calls return at once, even if an earlier parse found no foods.
				if (foodDataObjects != null)
				{	
						return;	
				}
				TextAsset file = LoadLocalGame.getAssetAccordingToAvailableResource(PicnicConstants.plistPath + "foodsdetail") as TextAsset;
				// The list is assigned before parsing, so a failed parse leaves it empty and it is
				// not reloaded.
				foodDataObjects = new List<FoodDataObject>();
				
			
				Hashtable document = new Hashtable();
				if (PListManager.ParsePListFile(file.text, ref document))
				{
						ArrayList foodsArray = document["AllFoods"] as ArrayList;
						foreach(Hashtable foodData in foodsArray)
						{
								FoodDataObject fdo = new FoodDataObject(foodData);
								foodDataObjects.Add(fdo);
						}
				}
		}
	
		//returns the first match
		public static FoodDataObject foodDataWithType(int type)
		{
				loadData();
				// When several entries share a type, the one earliest in the file wins.
				List<FoodDataObject> foodDataObjectsWithType = foodDataObjects.Where(x => x.foodType == type).ToList();
				if (foodDataObjectsWithType.Count > 0)
				{
						return foodDataObjectsWithType[0];
				}
				//invalid type. Return random food
				int randomIndex = UnityEngine.Random.Range(0, foodDataObjects.Count);
				return foodDataObjects[randomIndex];
		}
	
		//returns a random match
		public static FoodDataObject foodDataWithSize(int size)
		{
				loadData();
				List<FoodDataObject> foodDataObjectsWithSize = foodDataObjects.Where(x => x.foodUnitSize == size).ToList();
				if (foodDataObjectsWithSize.Count > 0)
				{
						int randomIndex = UnityEngine.Random.Range(0, foodDataObjectsWithSize.Count);
						return foodDataObjectsWithSize[randomIndex];
				}
				//invalid size. Return random food
				int newRandomIndex = UnityEngine.Random.Range(0, foodDataObjects.Count);
				return foodDataObjects[newRandomIndex];
		}
	
		// Use this for initialization
		void Start()
		{
		
		}
		
		// Update is called once per frame
		void Update()
		{
		
		}
	
		/// <summary>
		/// Null gives 0; int, long, float and double are cast, with fractions truncated (2.9
		/// becomes 2). Any other boxed type goes through the int unboxing cast, which throws unless
		/// it is an int.
		/// </summary>
		public int GetAsInt(object theObject)
		{
				if (theObject == null)
						return 0;
				else if (theObject.GetType () == typeof(int))
						return (int)theObject;
				else if (theObject.GetType () == typeof(System.Int64))
						return (int)((Int64)theObject);
				else if (theObject.GetType () == typeof(float))
						return (int)((float)theObject);
				else if (theObject.GetType () == typeof(double))
						return (int)((double)theObject);
				else
						return (int)theObject;
		}
}
