/*
 * Spawns a house from one of several prefabs, puts a number sign on it and moves it across the
 * screen with iTween. The constructor picks a random house variant and attaches the sign for
 * homeNo under the house's first child, at a spot tuned for that variant. It also finds the door
 * object, which starts hidden. openDoor and closeDoor toggle that door, while endMovement and
 * moveHomeRightToLeft slide the whole house along x.
 */
using UnityEngine;

public class SOQ_Home : MonoBehaviour
{
	GameObject home;
	GameObject door;
	int homeNo;
	public SOQ_Home(int homeNo)
	{
		// Integer Random.Range excludes its upper bound, so the variant is 2 to 7.
		int randomHomeNo = UnityEngine.Random.Range (2, 8);
		string homeFilePath = SOQ_Utils.PREFEB_PATH+"/home" + randomHomeNo;
		home = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(homeFilePath));
		this.homeNo = homeNo;


		GameObject o = (GameObject) Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SOQ_Utils.PREFEB_PATH+"/number"+homeNo));
		o.transform.parent = home.transform.GetChild(0).transform;
		// The offset is chosen by the house variant, not by homeNo, because each house shape
		// places its sign differently. Variants 1 and 8 are never picked here.
		o.transform.localPosition = getNumberPosition(randomHomeNo);

		// GetComponentsInChildren includes the root itself, and the first transform whose name
		// contains Door wins. The prefab must have one, or door stays null and the SetActive call
		// below throws.
		Transform[] allTransforms = home.GetComponentsInChildren<Transform>();
		foreach (Transform transform in allTransforms)
		{
						if (transform != null && transform.name.Contains("Door"))
						{
							door = transform.gameObject;
							break;
						}				
		}
		
		door.SetActive (false);
	}

	private Vector3 getNumberPosition(int no)
	{
		// Every sign height is raised by 10; for example, variant 5 gives y = 153.23. z = -1 keeps
		// the sign in front.
		float yOffset = 10f;
		switch (no) 
		{
		case 1:
			return new Vector3 (-68f, 117.1f+yOffset, -1f);

		case 2:
			return new Vector3 (-80.7f, 80.7f+yOffset, -1f);
		case 3:
			return new Vector3 (-72.8f, 117.9f+yOffset, -1f);

		case 4:
			return new Vector3 (-45.1f, 125.03f+yOffset, -1f);

		case 5:
			return new Vector3 (6.3f, 143.23f+yOffset, -1f);

		case 6:
			return new Vector3 (-24.9f, 156.0f+yOffset, -1f);

		case 7:
			return new Vector3 (-49.8f, 139.9f+yOffset, -1f);

		case 8:
			return new Vector3 (2.6f, 184.5f+yOffset, -1f);

		default:
			return new Vector3 (-68f, 117.1f+yOffset, -1f);
		}

	}

	public GameObject getHome()
	{
		return home;
	}

	public int getHomeNo()
	{
		return homeNo;
	}

	public GameObject getDoor()
	{
		return door;
	}

	public void openDoor()
	{
		door.SetActive (true);
	}

	public void closeDoor()
	{
		door.SetActive (false);
	}

	public void endMovement(GameObject obj)
	{
		// A 2 second linear slide to x = -900 that keeps y and z. obj is named as the completion
		// target, but no completion message is given.
		iTween.MoveTo (home, iTween.Hash("time", 2, "position", new Vector3 (-900, home.transform.position.y, home.transform.position.z), "easetype", iTween.EaseType.linear, "oncompletetarget", obj));
	}

	public void moveHomeRightToLeft(GameObject obj, float xPosition)
	{
		// A 30 second linear slide to xPosition; iTween then sends homeReachedAtLeftMostPosition
		// to obj.
		iTween.MoveTo (home, iTween.Hash("time", 30, "position", new Vector3 (xPosition, home.transform.position.y, home.transform.position.z), "easetype", iTween.EaseType.linear, "oncompletetarget", obj, "oncomplete", "homeReachedAtLeftMostPosition"));
	}
}
