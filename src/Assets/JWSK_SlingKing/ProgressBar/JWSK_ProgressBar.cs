using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the monster icon and slides and shrinks the white bar each time
/// JWSK_Monster.MonstersInTheScreen changes. Destroys itself once the main layer's monster list is
/// empty.
/// </summary>
public class JWSK_ProgressBar : MonoBehaviour {

    private int numberOfMonsters;
    private int monsterEntered;
    private int numberOfMonsterInTheScreen;
    

    private GameObject monster;
    Transform[] allChildren;

    private bool monstersEntered;
    private bool whiteBarLengthCalculated;
    private bool progressBarInitialized;
    

    Vector2 monsterSize = Vector2.zero;

    JWSK_MainLayer parentLayer;
   

	// Use this for initialization
	void Start () {

        parentLayer = Camera.main.GetComponent<JWSK_MainLayer>();

	}

	// Update is called once per frame
	void Update () {
	
        // monsterEntered holds the count from the last update, so the bar moves once per change.
        if(monstersEntered && monsterEntered != JWSK_Monster.MonstersInTheScreen)
        {
            updateProgressBar();    
        }
        // The flag keeps the bar from being destroyed before IniitializeProgressBar has run.
        if(progressBarInitialized && parentLayer.MonstersRefArrayList.Count <= 0)
        {
            monstersEntered = false;
            allChildren = null;
            // Destroy the progress bar as parent layer will initialize it again
            Destroy(gameObject);
        }

	}

    // Method to set the monster list which will come from the parent view
    // Based on the number of monsters on the screen this view will initialize the monsters on progressbar
    public void IniitializeProgressBar(ArrayList monsterList)
    {
        // The list must not be empty: the offsets below divide by numberOfMonsters.
        numberOfMonsters = monsterList.Count;
        // Get the hierarchy of prefab
        allChildren = gameObject.GetComponentsInChildren<Transform>();

        monstersEntered = true;

        progressBarInitialized = true;

        float initialPosition = gameObject.transform.position.x;

        initialPosition = initialPosition + (AGUtility.DeviceWidthOffset() / 40f);

        gameObject.transform.position = new Vector3(initialPosition, gameObject.transform.position.y, gameObject.transform.position.z);
    }

    private void updateProgressBar()
    {
        
        // Update the monster.
        for(int i = 1; i < allChildren.Length;i= i+2)
        {
            if(allChildren[i].name == "4_Monster")
            {
                float bounds = allChildren[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x;
                
                
                // Calculate the offset from the game screen
                Vector3 updatedPosition = allChildren[i].transform.localPosition;
                // Offsets add to the current position, so they accumulate. Width 2, 4 monsters:
                // count 1 moves -0.1475, then count 2 moves a further -0.295.
                float offset = -((JWSK_Monster.MonstersInTheScreen * ((bounds/numberOfMonsters) * 1.18f) ))/ numberOfMonsters;
                // update the x value
                updatedPosition.x = updatedPosition.x + offset;
                allChildren[i].gameObject.transform.localPosition = updatedPosition;
                
            }
        }

        // Update the white bar
        for (int i = 2; i < allChildren.Length; i = i + 2)
        {
            if (allChildren[i].name == "Wave-Bar-white")
            {
                if (!whiteBarLengthCalculated)
                {
                    // Sprite bounds ignore the transform's scale, so shrinking below does not
                    // change this width.
                    monsterSize = allChildren[i].GetComponent<SpriteRenderer>().sprite.bounds.size;
                    whiteBarLengthCalculated = true;
                }

                // Calculate the offset of the wave bar following the monsters
                Vector3 updatedPosition = allChildren[i].transform.localPosition;
                float offset = -(JWSK_Monster.MonstersInTheScreen * ((monsterSize.x / numberOfMonsters) * 1)*2) / numberOfMonsters;
                updatedPosition.x = updatedPosition.x + offset;
                allChildren[i].transform.localPosition = updatedPosition;

                // Calculate the shrinkage of the wave bar length
                Vector3 updatedScale = allChildren[i].transform.localScale;
                // Each call multiplies the current scale. With 4 monsters, count 1 gives 0.667 and
                // count 2 gives 0.5, leaving about 0.33 of the original length.
                float shrinkage = 1 - (((JWSK_Monster.MonstersInTheScreen + 1f) / numberOfMonsters) / 1.5f);
                updatedScale.x = updatedScale.x*shrinkage;
                allChildren[i].transform.localScale = updatedScale;
            }
        }

        //Update the monsterentered variable;
        monsterEntered = JWSK_Monster.MonstersInTheScreen;
    }
}
