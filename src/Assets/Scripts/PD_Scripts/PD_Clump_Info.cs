/*
 * Holds the pollen count for one clump that the big bee drops.
 */
using UnityEngine;

public class PD_Clump_Info
{

	public int totalPollens;

	public PD_Clump_Info(int pollensToCreate)
	{
		totalPollens = pollensToCreate;
	}

	public void DisplayTotalPollens()
	{
		Debug.Log (totalPollens);
	}
}
