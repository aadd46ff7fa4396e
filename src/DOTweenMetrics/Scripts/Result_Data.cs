/*
 * Contract for saved progress: current and total levels, category status, a results Hashtable,
 * screenshots and a toy collection.
 */
using System.Collections;
using UnityEngine;

interface Result_Data
{
	int currentLevel{
		get;
		set;
	}
	int totalLevels{
		get;
		set;
	}
	int categoryStatus{
		get;
		set;
	}
	Hashtable resultDict{
		get;
		set;
	}
	void setResultDict(Hashtable dict);

	/// <summary>
	/// This overload takes a string and returns a Hashtable, unlike the void one above.
	/// </summary>
	Hashtable setResultDict(string dict);

	void saveManager();
	
	void setCurrentLevel(int level);

	void setCategoryStatus(int status);

	Hashtable saveScreenshot(string objectName, byte[] screenshot);

	Hashtable getAllToys();

	Hashtable addToy(string _toyId, Vector3 _position, bool _isFlip, string _store);

	void saveAllToys(Hashtable dic);
}
