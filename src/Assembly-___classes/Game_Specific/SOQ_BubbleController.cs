/*
 * Creates the set of bubbles for a round and places each one on screen. The constructor reads
 * bubblesData as a list of boxed ints, one fish count per bubble. It picks a fish type for each
 * bubble with calculateFishType and positions the bubble's root with getBubblePosition. It also
 * stores that spot as the bubble's initial position, so the bubble can return there later.
 */
using UnityEngine;
using System.Collections;

public class SOQ_BubbleController : MonoBehaviour
{
		ArrayList bubbles;
		public SOQ_BubbleController (ArrayList bubblesData)
		{
				bubbles = new ArrayList ();
				for (int i = 0; i < bubblesData.Count; i++) {
						SOQ_Bubble b = new SOQ_Bubble ((int)bubblesData [i], calculateFishType());
						bubbles.Add (b);
						Vector3 newPosition = getBubblePosition (bubblesData.Count, i);
						b.getBubble ().transform.parent.transform.position = newPosition;
						b.setInitialPosition (newPosition);
				}
		}

	/// <summary>
	/// Picks an id in two steps. Random.Range(0,3) gives 0, 1 or 2, and only 1 is odd, so about two
	/// thirds of calls return an id from 1 to 4 and one third an id from 6 to 8. Integer Range
	/// excludes its maximum, so 5 and 9 never occur.
	/// </summary>
	public static short calculateFishType()
	{
		bool selectFish;
		int select = UnityEngine.Random.Range(0,3);
		if(select%2 == 1)
		{
			selectFish = false;
		}
		else
		{
			selectFish = true;
		}
		if(selectFish)
		{
			return (short)UnityEngine.Random.Range(1,5);
		}
		else
		{
			return (short)UnityEngine.Random.Range(6,9);
		}
	}

		public ArrayList getBubbles()
		{
				return bubbles;
		}

		public int getBubblesCount()
		{
				return bubbles.Count;
		}

		/// <summary>
		/// Fixed layouts for up to four bubbles, all at z = -100. With five or more bubbles, or an
		/// index beyond the count, the bubble is placed at the origin.
		/// </summary>
		private Vector3 getBubblePosition (int totalBubbles, int currentElement)
		{
				int zFactor = -100;

				switch (totalBubbles) {
				case 1:
						switch (currentElement) {
						case 0:
								return new Vector3 (0, 90, zFactor);
						}
						break;

				case 2:
						switch (currentElement) {
						case 0:
								return new Vector3 (-200, 90, zFactor);
						case 1:
								return new Vector3 (200, 90, zFactor);
						}
						break;
				case 3:
						switch (currentElement) {
						case 0:
								return new Vector3 (-380, 125, zFactor);
						case 1:
								return new Vector3 (0, -10, zFactor);
						case 2:
								return new Vector3 (380, 125, zFactor);
						}
						break;
				case 4:
						switch (currentElement) {
						case 0:
								return new Vector3 (-350, 180, zFactor);
						case 1:
								return new Vector3 (-82, -35, zFactor);
						case 2:
								return new Vector3 (166, 180, zFactor);
						case 3:
								return new Vector3 (404, -35, zFactor);
						}
						break;
				default:
						return new Vector3 (0, 0, 0);
				}
				return new Vector3 (0, 0, 0);
		}
}
