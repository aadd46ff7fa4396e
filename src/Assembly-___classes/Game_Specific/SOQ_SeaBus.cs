/*
 * Builds a sea bus from prefabs, a driver object with a row of seats, and drives its movement with
 * iTween. The constructor creates noOfSeats seats under the driver. It either seats a fish of
 * BusType in each seat and mirrors the bus, or adds a seat-count sign, then offsets the driver to
 * a start spot chosen by busNo. Later, fish from a SOQ_Bubble move onto the seats by index,
 * pre-made fish are shown or hidden, and seat lid animations are triggered. moveBus picks a
 * movement by an action string.
 */
using UnityEngine;
using System.Collections;

public class SOQ_SeaBus : MonoBehaviour
{
		/// <summary>
		/// Created only when hasRightFace is set; otherwise it stays null, which
		/// rideFishesInToSeaBusMode2 and removeFishes check for.
		/// </summary>
		ArrayList fishes;
		GameObject busDriver;
		ArrayList busSeats;
		short busNo;
		Animator animator;
	
		public SOQ_SeaBus (int noOfSeats, bool hasRightFace, short busNo,short busType, bool showTitle)
		{		
				// BusType is set first because the seating loop below calls getFishName(BusType).
				BusType = busType;
				
				this.busNo = busNo;

				busSeats = new ArrayList ();				

				busDriver = (GameObject)Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource(SOQ_Utils.PREFEB_PATH + "/SeaBusDriver"));
				animator = busDriver.GetComponent<Animator> ();
				for (int i = 0; i < noOfSeats; i++) {
						GameObject seat = (GameObject)Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource(SOQ_Utils.PREFEB_PATH + "/SeaBusSeat"));
						if (hasRightFace) {
								if (fishes == null) {
										fishes = new ArrayList ();
								}
								GameObject fish = (GameObject)Instantiate (LoadLocalGame.getAssetAccordingToAvailableResource(SOQ_Utils.PREFEB_PATH + "/" + SOQ_Bubble.getFishName(BusType)));
								fish.transform.parent = seat.transform;
								fish.transform.localPosition = new Vector3 (-9, 10, 1);
								fish.transform.localScale = new Vector3(fish.transform.localScale.x * 0.7f, fish.transform.localScale.y*0.7f, 1);
								fishes.Add (fish);
						}
						seat.transform.parent = busDriver.transform;
						// Seats are placed in world space before the driver is moved, 100 apart
						// starting at x = 123; the third seat, for example, sits at x = 323. Being
						// children, they follow the driver's later offset.
						seat.transform.position = new Vector3 ((123 + i * (10 * 10)), -20, busDriver.transform.position.z + 1);
						busSeats.Add (seat);
				}

				if (hasRightFace) {
						// Scaling the driver by -1 on x also mirrors all its seats and fish about
						// the driver.
						busDriver.transform.localScale = new Vector3 (-1, 1, 1);
				}
				else if (showTitle)
				{
					GameObject o = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SOQ_Utils.PREFEB_PATH+"/number"+noOfSeats));
						o.transform.parent = busDriver.transform;
						o.transform.position = new Vector3(-24, 37, -1);	
				}

				// The final spot is a seat-count offset plus getBusPosition. For example, 3 seats
				// on bus 1 gives (-1000, 116, z), keeping the driver's prefab z.
				busDriver.transform.position = new Vector3 ((noOfSeats < 5) ? -100 : 0, 0, busDriver.transform.position.z) + getBusPosition (busNo); 
		}

		public bool hasFishes { get; set; }

		public short NoOfWrongAttempts{ get; set; }

	/// <summary>
	/// Plays the lid sound once. Then, in each seat, it fires animName on the Animator of the first
	/// child whose name contains Mirror; a seat without one is skipped.
	/// </summary>
	public void runAnimationOnAllSeats(string animName)
	{
			SOQ_SoundManager.getSoundManager().playSoundEffect("BusLid_open");
		int n = busSeats.Count;
		for (int i = 0; i < n; i++) {
		GameObject seat = (GameObject)busSeats[i];  

		Transform[] allTransforms = seat.GetComponentsInChildren<Transform>();
						foreach (Transform transform in allTransforms) {
				if (transform != null && transform.name.Contains ("Mirror")) {
						transform.gameObject.GetComponent<Animator> ().SetTrigger(animName);
						break;
				}
		}
	}
		}

		// Total Number of bus fired as new bus. It is not destroyed bu counted

		public static short TotalBussesAdded{ get; set; }
	
		// Total number of bus destroyed and so reduced from total count
		public static short TotalBussesDestroyed{ get; set; }
	
		public short BusType { get; set;}

		public Animator getAnimator ()
		{
				if (animator != null) {
						return animator;
				}
				return busDriver.GetComponent<Animator> ();
		}

		private Vector3 getBusPosition (short busNo)
		{
				// zFactor shifts y, not z. Buses 1, 2 and 3 start at x = -900 in lanes at y = 116,
				// -32 and 260. Any other number starts at (900, -310).
				int zFactor = -30;
				switch (busNo) {
		case 3:
						return new Vector3 (-900, 290 + zFactor, 0);
		case 1:
						return new Vector3 (-900, 146 + zFactor, 0);
		case 2:
						return new Vector3 (-900, -2 + zFactor, 0);
				default:
						return new Vector3 (900, -310, 0);
				}
		}

	public GameObject getBusDriver ()
		{
				return busDriver;
		}

		public ArrayList getBusSeats ()
		{
				return busSeats;
		}

		public int getBusSeatsCount ()
		{
				return busSeats.Count;
		}

		public short getBusNo ()
		{
				return busNo;
		}

	/// <summary>
	/// Fish i goes to seat i, so the bus needs at least as many seats as the bubble has fish, or
	/// the seat lookup throws. Each fish is shrunk to 0.7 of its current scale.
	/// </summary>
	public void rideFishesInToSeaBus (SOQ_Bubble bubble)
	{
		ArrayList fishes = bubble.getFishes();
		for (int i = 0; i < fishes.Count; i++) {
			GameObject f = (GameObject)fishes [i];
			f.transform.parent = ((GameObject)busSeats [i]).transform;
			f.transform.localPosition = new Vector3 (-6, 10, 1);
			f.transform.localScale = new Vector3(f.transform.localScale.x * 0.7f, f.transform.localScale.y*0.7f, 1);
		}
	}

	/// <summary>
	/// The bubble argument is not read; this reactivates the fish made in the constructor, which
	/// removeFishes hides.
	/// </summary>
	public void rideFishesInToSeaBusMode2 (SOQ_Bubble bubble)
	{
		if (fishes == null) {
			return;
		}
		int n = fishes.Count;
		for (int i = n-1; i >= 0; i--) {
			GameObject f = (GameObject)fishes [i];
			f.SetActive(true);
		}
		
	}	
	
	public void removeFishes ()
	{
		if (fishes == null) {
			return;
		}
		int n = fishes.Count;
		for (int i = n-1; i >= 0; i--) {
			GameObject f = (GameObject)fishes [i];
			f.SetActive(false);
		}
	}

    void freeMovement()
    { 
    }
    /// <summary>
    /// position is used only by mode1WrongAtt and the fallback, and noOfSeats only by
    /// mode2NormalMovement.
    /// </summary>
    public void moveBus(Vector3 position, GameObject obj, string action, float speed, int noOfSeats)
    {

			if (action.Equals ("comingIn")) {				
					// Slides to x = seats * -50 at y = -310 and then sends runBusIdleAnimation to
					// obj; for example, 4 seats gives (-200, -310, 0).
					iTween.MoveTo (busDriver, iTween.Hash ("time", speed, "position", new Vector3 ((getBusSeatsCount ()) * -50, -310, 0), "easetype", iTween.EaseType.linear, "oncompletetarget", obj, "oncomplete", "runBusIdleAnimation"));
			} else if (action.Equals ("mode2EndMovement")) {
					// Leaves to x = 1900 and then sends destroyMe to the driver object itself.
					iTween.MoveTo (busDriver, iTween.Hash ("time", speed, "position", new Vector3 (1900, busDriver.transform.position.y, busDriver.transform.position.z), "easetype", iTween.EaseType.linear, "oncompletetarget", busDriver, "oncomplete", "destroyMe"));
			} else if (action.Equals ("mode2NormalMovement")) {
					// Stops at x = 300 with fewer than 5 seats, or x = 440 otherwise, with no
					// completion callback.
					iTween.MoveTo (busDriver, iTween.Hash ("time", speed, "position", new Vector3 ((noOfSeats < 5) ? 300 : 440, busDriver.transform.position.y, busDriver.transform.position.z), "easetype", iTween.EaseType.linear, "oncompletetarget", busDriver));
			} else if (action.Equals ("mode1WrongAtt")) {
					iTween.MoveTo (busDriver, iTween.Hash ("time", speed, "position", position, "easetype", iTween.EaseType.linear, "oncompletetarget", obj));
			} else {
					// Any other action moves to position and then sends questionEnded to obj.
					iTween.MoveTo (busDriver, iTween.Hash ("time", speed, "position", position, "easetype", iTween.EaseType.linear, "oncompletetarget", obj, "oncomplete", "questionEnded"));
			}
    }




}
