/*
 * Lays out and drives the sea buses for one counting question. createBuses creates busesAtOneTime
 * × noOfWaves buses into allBusesList and brings in only the first wave. The other methods scan
 * that shared list in list order: they hit-test a dragged fish against seat areas, look up buses
 * by type, and move buses in or out according to each SeaBus state. createBuses must run before
 * any of them, since it is the only place that fills the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BusMode : MonoBehaviour 
{
	/// <summary>
	/// Filled by createBuses in creation order; each lookup below returns the first match in this
	/// order.
	/// </summary>
	public  List<GameObject> allBusesList;
	int DEVICE_WIDTH = 1365;
	int DEVICE_HEIGHT = 800;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	
	//+++++ Bus mode functions +++++++
	public void createBuses(int busesAtOneTime, int noOfWaves, int numberToCount, string[] selectedCharacterTypes)
	{
		allBusesList = new List<GameObject>();
		// Base horizontal offset from the question size, using integer division: counting 5 gives
		// 1300/5 = 260.
		float dist2 = 1300/numberToCount;
		for(int i = 0; i < busesAtOneTime * noOfWaves; i++)
		{
			GameObject bus = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("FW_CountingUpto10/Prefabs/SeaBusPrefab")) as GameObject;
			
			float randDist;
			float randDist2;
			if(busesAtOneTime > 1)
			{
				// With several buses per wave, each gets a random extra x offset of 0.5 to 1.9
				// driver widths (the int overload of Random.Range excludes 20). Its y step also
				// shrinks by a tenth of the driver's height.
				randDist = bus.transform.FindChild("SeaBusDriver").localScale.x * (Random.Range(5,20) * 0.1f);
				randDist2 = bus.transform.FindChild("SeaBusDriver").localScale.y /10;
			}
			else
			{
				randDist = 0;
				randDist2 = 0;
				// A single bus uses a wider base offset instead, and this value stays in dist2 for
				// every later bus in the loop.
				dist2 = 2048/numberToCount;
			}
			// DEVICE_WIDTH/2 is the integer 682, so x = dist2 + 683 + randDist; for one bus
			// counting 5 that is 409 + 683 = 1092. Each bus rises one driver height per index,
			// less randDist2 per index, then is lowered by 800/1.8 ≈ 444.4.
			bus.transform.position = new Vector3(dist2 - DEVICE_WIDTH/2 + randDist + DEVICE_WIDTH, bus.transform.FindChild("SeaBusDriver").localScale.y * (i + 1) - (randDist2 * (i + 1)) - (DEVICE_HEIGHT/1.8f), bus.transform.position.z);
			
			// manual adjustment for 2 answer choice questions
			if(numberToCount==2)
			{
				bus.transform.position = new Vector3((bus.transform.position.x - dist2/2),bus.transform.position.y, bus.transform.position.z);				
			}
				
			
			SeaBus busObj = bus.GetComponent<SeaBus>();
			busObj.numberOfSeats = numberToCount;
			// Precondition: selectedCharacterTypes needs at least busesAtOneTime × noOfWaves
			// entries; CountingTo10DataManager raises typeOfFishes to that product before sizing
			// the array.
			busObj.busType = selectedCharacterTypes[i].ToString();
			
			allBusesList.Add(bus);
			if(noOfWaves > 1)
			{
				// Later waves reuse the height of the matching first-wave bus, so with 2 buses per
				// wave, bus index 3 takes the height of bus index 1 (3 % 2 = 1).
				bus.transform.position = new Vector3(bus.transform.position.x,allBusesList[i % busesAtOneTime].transform.position.y, bus.transform.position.z);
				
			}
		}
		// Only the first wave is brought in here; bringInNextBus brings in later buses one at a
		// time.
		for(int i = 0; i < busesAtOneTime; i++)
		{
			SeaBus busObj = allBusesList[i].GetComponent<SeaBus>();
			busObj.bringInBus();
		}
	}
	
	/// <summary>
	/// The hit box is SeatBase's half width either side in x and its full height either side in y,
	/// and only seats of idle buses count. Returns 0 when no seat matches.
	/// </summary>
	public int getSelectedSeatNumber(GameObject fish)
	{
		for(int i = 0; i < allBusesList.Count; i++)
		{
			SeaBus busObj = allBusesList[i].GetComponent<SeaBus>();
			for(int j = 0; j < busObj.allSeatsList.Count; j++)
			{
				GameObject seatObj = busObj.allSeatsList[j];
				if(fish.transform.position.x > seatObj.transform.position.x - (seatObj.transform.FindChild("SeatBase").localScale.x/2))
				{
					if(fish.transform.position.x < seatObj.transform.position.x + (seatObj.transform.FindChild("SeatBase").localScale.x/2))
					{
						if(fish.transform.position.y > seatObj.transform.position.y - (seatObj.transform.FindChild("SeatBase").localScale.y))
						{
							if(fish.transform.position.y < seatObj.transform.position.y + (seatObj.transform.FindChild("SeatBase").localScale.y ) && busObj.state == BusStates.idle ) 
							{
								SeaBusSeat curSeat = seatObj.GetComponent<SeaBusSeat>();
								return curSeat.seatNumber;
							}
						}
					}
				}
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Same hit box as getSelectedSeatNumber but without the idle check; returns null when the fish
	/// is over no seat.
	/// </summary>
	public string getSelectedBusType(GameObject fish)
	{
		for(int i = 0; i < allBusesList.Count; i++)
		{
			SeaBus busObj = allBusesList[i].GetComponent<SeaBus>();
			for(int j = 0; j < busObj.allSeatsList.Count; j++)
			{
				GameObject seatObj = busObj.allSeatsList[j];
				if(fish.transform.position.x > seatObj.transform.position.x - (seatObj.transform.FindChild("SeatBase").localScale.x/2))
				{
					if(fish.transform.position.x < seatObj.transform.position.x + (seatObj.transform.FindChild("SeatBase").localScale.x/2))
					{
						if(fish.transform.position.y > seatObj.transform.position.y - (seatObj.transform.FindChild("SeatBase").localScale.y))
						{
							if(fish.transform.position.y < seatObj.transform.position.y + (seatObj.transform.FindChild("SeatBase").localScale.y )) 
							{
								return busObj.busType;
							}
						}
					}
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the seat at the occupied-count index of the first bus of that type. That bus must
	/// still have a free seat, or the index runs past the list.
	/// </summary>
	public GameObject getNextSeatObjForBusType(string type)
	{
		for(int i = 0; i < allBusesList.Count; i++)
		{
			SeaBus busObj = allBusesList[i].GetComponent<SeaBus>();
			if(busObj.busType == type)
			{
				int seatCount = busObj.numberOfSeatsOccupied;
				GameObject seatObj = busObj.allSeatsList[seatCount];
				return seatObj;
			}
		}
		return null;
	}
		
	/// <summary>
	/// The depth is this object's z distance from the main camera, so the screen point maps onto
	/// this object's plane.
	/// </summary>
	Vector3 GetWorldPos(Vector2 screenPos)
	{
		var cam = Camera.main;
		return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - cam.transform.position.z)));
	}
	
	/// <summary>
	/// Takes out at most one bus per call and reports whether it did. A segmented bus counts as
	/// full when every seat is occupied; otherwise its seated fish count must equal numberToCount.
	/// Buses already in the filled state are skipped.
	/// </summary>
	public bool moveOutBusIfFilled()
	{
		CountingTo10Scene game = Camera.main.GetComponent<CountingTo10Scene>();
		for(int i = 0; i < allBusesList.Count; i++)
		{
			SeaBus busObj = allBusesList[i].GetComponent<SeaBus>();
			
			if(game.dataManager.segmentedBus)
			{
				if(busObj.allSeatsList.Count == busObj.numberOfSeatsOccupied && busObj.state != BusStates.filled)
				{
					busObj.takeOutBus();
					
					return true;
				}
				
			}else if(busObj.nonSegmentedBusFishSeatedCount == game.dataManager.numberToCount && busObj.state != BusStates.filled)
			{
				busObj.takeOutBus();
				
				return true;
			}
			
			
		}
		return false;
	}
	
	/// <summary>
	/// Brings in only the first bus, in list order, that is still in the notYetTraveled state.
	/// </summary>
	public void bringInNextBus()
	{
		for(int i = 0; i < allBusesList.Count; i++)
		{
			SeaBus busObj = allBusesList[i].GetComponent<SeaBus>();
			if(busObj.state == BusStates.notYetTraveled)
			{
				busObj.bringInBus();
				break;
			}
		}
	}
	
	/// <summary>
	/// Only idle buses are sent out; buses in any other state are left as they are.
	/// </summary>
	public void moveOutAllBuses()
	{
		for(int i = 0; i < allBusesList.Count; i++)
		{
			SeaBus busObj = allBusesList[i].GetComponent<SeaBus>();
			if(busObj.state == BusStates.idle)
			{
				busObj.takeOutBus();
			}
		}
	}
	
	public void destroyBuses()
	{
		while(allBusesList.Count > 0)
		{
			for(int i = 0; i < allBusesList.Count; i++)
			{
				DestroyObject(allBusesList[i]);
			}
			allBusesList.RemoveAt(0);
		}
		allBusesList.Clear();
	}
	
	/// <summary>
	/// Returns the occupied count of the first bus with that type, or 0 if no bus has it.
	/// </summary>
	public int getNoOfSeatsOccupiedForBusType(string type)
	{
		for(int i = 0; i < allBusesList.Count; i++)
		{
			SeaBus busObj = allBusesList[i].GetComponent<SeaBus>();
			if(busObj.busType == type)
			{
				return busObj.numberOfSeatsOccupied;
			}
		}
		return 0;
	}
}
