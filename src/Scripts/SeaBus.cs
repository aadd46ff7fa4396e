using System.Collections.Generic;
using UnityEngine;

// A sea bus of the Counting up to 10 bus mode: drives in from the right, opens its seats one lid at a time as fish of its
// type are seated, and drives out to the left when every seat is taken.
public class SeaBus : MonoBehaviour 
{
	public string busType;
	public int numberOfSeats;
	public int numberOfSeatsOccupied = 0;
	public int nonSegmentedBusFishSeatedCount = 0;
	public List<GameObject> allSeatsList;
	public BusStates state = BusStates.notYetTraveled;
	
	int DEVICE_WIDTH = 1365;
	float SEAT_SPACING = 100;
	float FIRST_SEAT_X = 120;
	
	void Start () 
	{
		// the prefab holds one seat; the bus gets one per number to count
		GameObject seatTemplate = transform.FindChild("SeaBusSeat").gameObject;
		allSeatsList = new List<GameObject>();
		for(int i = 0; i < numberOfSeats; i++)
		{
			GameObject seat = Instantiate(seatTemplate) as GameObject;
			seat.name = "Seat" + (i + 1);
			seat.transform.parent = transform;
			seat.transform.localPosition = new Vector3(FIRST_SEAT_X + i * SEAT_SPACING, 0, 0);
			seat.GetComponent<SeaBusSeat>().seatNumber = i + 1;
			allSeatsList.Add(seat);
		}
		seatTemplate.SetActive(false);
	}
	
	public void bringInBus()
	{
		state = BusStates.moving;
		iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x - DEVICE_WIDTH, "time", 2.0f, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "busReachedStop"));
	}
	
	void busReachedStop()
	{
		state = BusStates.idle;
		openSeatLid(numberOfSeatsOccupied);
	}
	
	public void takeOutBus()
	{
		state = BusStates.filled;
		for(int i = 0; i < allSeatsList.Count; i++)
		{
			allSeatsList[i].GetComponent<SeaBusSeat>().isLidOpen = false;
		}
		iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x - DEVICE_WIDTH * 1.5f, "time", 2.0f, "easetype", iTween.EaseType.easeInSine));
	}
	
	// after a fish is seated: the lid of its seat closes and the next seat opens
	public void closePrevAndOpenNextSeatLid()
	{
		allSeatsList[numberOfSeatsOccupied].GetComponent<SeaBusSeat>().isLidOpen = false;
		numberOfSeatsOccupied++;
		nonSegmentedBusFishSeatedCount++;
		if(numberOfSeatsOccupied < allSeatsList.Count && state == BusStates.idle)
		{
			openSeatLid(numberOfSeatsOccupied);
		}
	}
	
	void openSeatLid(int index)
	{
		if(index < allSeatsList.Count)
		{
			allSeatsList[index].GetComponent<SeaBusSeat>().isLidOpen = true;
		}
	}
}
