/*
 * Plays a one-shot skipping animation: it moves the object to the given x and y at depth -16,
 * plays the rock sound and turns the Animator flag on. It clears the flag after 3 seconds and
 * destroys the object 2 seconds after that.
 */
using UnityEngine;

public class JWSK_IckySkipping : MonoBehaviour 
{
    private Animator ickySkipping;

    void Start()
    {
        
    }
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void initializeIckySkipping(Vector3 skippingPosition)
    {
        skippingPosition = new Vector3(skippingPosition.x, skippingPosition.y, -16);
        gameObject.transform.localPosition = skippingPosition;
        JWSK_SoundsManager.getShareSoundManager().playAmmoSoundEffect("rock");
        ickySkipping = gameObject.GetComponent<Animator>();
        ickySkipping.SetBool("IckySkipping", true);
        Invoke("stopSkipping", 3.0f);
    }

    private void stopSkipping()
    {
        ickySkipping.SetBool("IckySkipping", false);
        Destroy(gameObject, 2);
    }
}
