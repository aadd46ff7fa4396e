/*
 * Computes evenly spaced Y positions for a given number of monster rows between a lower and an
 * upper screen limit, both pushed outward by the device height offset.
 */
using UnityEngine;
using System.Collections;

public class JWSK_MonstersPositions {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	    
	}

    public static ArrayList SetMonstersPositions(ArrayList monsterList, int numberOfRows)
    {
        ArrayList monsterPositionsY = numberOfYPositions(numberOfRows);

        return monsterPositionsY;
    }

    static ArrayList numberOfYPositions(int numberOfRows)
    {
        ArrayList listOfY = new ArrayList();

        float screenLimit = 0.55f * JWSK_Constants.ScreenHieght + (AGUtility.DeviceHeightOffset() / 40f);
        float LowScreenLimit = -0.35f * JWSK_Constants.ScreenHieght - (AGUtility.DeviceHeightOffset() / 40f);

        float spaceRange = screenLimit - LowScreenLimit;

        int divisions = numberOfRows + 1;

        // Using rows+1 gaps keeps every row strictly inside the limits: a range of 9 with 2 rows
        // gives gaps of 3 and Ys of low+3 and low+6.
        float blockWidth = spaceRange / divisions;

        for (int j = 1; j <= numberOfRows; j++)
        {
            listOfY.Add(LowScreenLimit + (blockWidth * j));
        }

        return listOfY;
    }    
}
