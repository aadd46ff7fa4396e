/*
 * Draws and animates the slingshot. InitializeIckySling places it under the launcher and caches
 * its sprites and two child band ends. SlingPulled swaps to the pulled sprite and stretches a
 * three-point line from one band end through the ammo to the other. SlingReleased swaps to the
 * released sprite, collapses the line and restores band scales, then after one second restores the
 * resting sprite. InitializeIckySling must run before the pull and release calls, which use what
 * it caches.
 */
using UnityEngine;

public class JWSK_Sling : MonoBehaviour {

	public Animator TwangAnimator;

	Sprite sling;
	Sprite slingPulled;
	Sprite slingReleased;
	Transform[] allChildren;
	Vector3 leftStringPos;
	Vector3 rightStringPos;
	Vector3 leftStringActualPos;
	Vector3 rightStringActualPos;
	Vector3 initialLeftStringScale;
	Vector3 initialRightStringScale;
	Transform leftString;
	Transform rightStirng;
	LineRenderer line1;

	// Use this for initialization
	void Start () {
		line1 = GetComponent<LineRenderer>();
		line1.SetWidth(0.1f, 0.1f);
		line1.material = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("JWSK_SlingKing/Materials/lineMaterialMat")) as Material;
		line1.SetColors(new Color(168.0f / 255.0f, 42.0f / 255.0f, 42.0f / 255.0f), new Color(168.0f / 255.0f, 42.0f / 255.0f, 42.0f / 255.0f));
		// Three vertices: left band end, ammo, right band end.
		line1.SetVertexCount(3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitializeIckySling(Vector3 launcherPostion)
	{
		Vector3 intialGObjectPosition = launcherPostion;
		// Only x comes from the launcher. y is fixed near the bottom and shifts with device
		// height, so an offset of 40 gives -8.6.
		intialGObjectPosition.y = -7.6f - AGUtility.DeviceHeightOffset()/40f;
		intialGObjectPosition.z = -0.15f;
		gameObject.transform.position = intialGObjectPosition;
		sling = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/Sling");
		slingPulled = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/Sling_pulled");
		slingReleased = LoadLocalGame.getAssetAccordingToAvailableResource<Sprite>("JWSK_SlingKing/Textures/Sling_released");
		TwangAnimator.SetBool("twangReleased", false);
		// Bands are found by the child names "1_line" and "2_line". If one is missing, its stored
		// positions stay at zero.
		allChildren = gameObject.transform.GetComponentsInChildren<Transform>();

		for(int j = 0; j < allChildren.Length; j++)
		{
			if(allChildren[j].name == "1_line")
			{
				leftString = allChildren[j];
				// The world positions stored here become the fixed ends of the line in
				// SlingPulled.
				leftStringActualPos = allChildren[j].transform.position;
				leftStringPos = Camera.main.ScreenToWorldPoint(allChildren[j].transform.position);
				Vector3 temp = leftStringPos;
				temp.z = -0.3f;
				leftStringPos = temp;
				initialLeftStringScale = allChildren[j].transform.localScale;
			}

			if(allChildren[j].name == "2_line")
			{
				rightStirng = allChildren[j];
				rightStringActualPos = allChildren[j].transform.position;
				rightStringPos = Camera.main.ScreenToWorldPoint(allChildren[j].transform.localPosition);
				Vector3 temp1 = rightStringPos;
				temp1.z = -0.3f;
				rightStringPos = temp1;
				initialRightStringScale = allChildren[j].transform.localScale;
			}
		}
	}

	public void SlingPulled(GameObject ammoObject)
	{
		gameObject.GetComponent<SpriteRenderer>().sprite = slingPulled;
		TwangAnimator.SetBool("twangPulled", true);
		Vector3 ammoPosition = ammoObject.transform.position;
		float ammoY = ammoPosition.y;
		// Width is restored because SlingReleased sets it to zero.
		line1.SetWidth(0.1f, 0.1f);
		drawLine1(leftStringActualPos, ammoPosition, rightStringActualPos);
	}

	void drawLine1(Vector3 stringPositionLeft, Vector3 ammoPosition, Vector3 stringPositionRight)
    {
        line1.SetPosition(0, stringPositionLeft);
        line1.SetPosition(1, ammoPosition);
        line1.SetPosition(2, stringPositionRight);
    }

	public void SlingReleased()
	{
		gameObject.GetComponent<SpriteRenderer>().sprite = slingReleased;
		TwangAnimator.SetBool("twangPulled", false);
		TwangAnimator.SetBool("twangReleased", true);
		allChildren = gameObject.transform.GetComponentsInChildren<Transform>();
		
		for(int j = 0; j < allChildren.Length; j++)
		{
			if(allChildren[j].name == "1_line")
			{
				allChildren[j].transform.localScale = initialLeftStringScale;
			}
			
			if(allChildren[j].name == "2_line")
			{
				allChildren[j].transform.localScale = initialRightStringScale;
			}
		}
		// Putting all three vertices on one point with zero width hides the band.
		line1.SetPosition(0, leftStringActualPos);
		line1.SetPosition(1, leftStringActualPos);
		line1.SetPosition(2, leftStringActualPos);
		line1.SetWidth(0f, 0f);
		// Invoke calls by method name, so renaming originalSlingTexture would stop the one-second
		// return to the resting sprite and the clearing of twangReleased.
		Invoke("originalSlingTexture", 1f);
	}

	void originalSlingTexture()
	{
		gameObject.GetComponent<SpriteRenderer>().sprite = sling;
		TwangAnimator.SetBool("twangReleased", false);
	}
}
