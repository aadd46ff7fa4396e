using UnityEngine;

// A seat of a SeaBus (child "SeatBase" gives its size); only the seat whose lid is open takes the next fish.
public class SeaBusSeat : MonoBehaviour 
{
	public int seatNumber;
	public bool isLidOpen = false;
}
