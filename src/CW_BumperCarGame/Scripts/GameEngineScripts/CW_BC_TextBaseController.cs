/*
 * Judges a bumper car that touches this text base while it is being dragged. When the car's
 * alphabetText matches this object's name, the controller records the free position, plays the
 * correct sound and drops the base from its array, and the base is destroyed. Otherwise the wrong
 * attempt is counted and the base flashes red. hasCollidedOnce, cleared on exit, limits this to
 * one judgement per contact.
 */
using UnityEngine;
using System.Collections;

public class CW_BC_TextBaseController : MonoBehaviour {

	bool hasCollidedOnce;
	CW_BC_CarController carScript;
	CW_BC_GameController gameCtrl;
    private CW_BC_Dragable dragableCtrl;
	
	IEnumerator animateTextBaseTextures()
	{
		GameObject glow = transform.FindChild("Ring_GlowLight").gameObject;
		for (int i = 0; i < 2; ++i)
		{
			renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath + "Glows/BumperCar_TextBase-hd") as Texture2D;
			glow.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath + "Glows/BumperCar_TextGlow-hd") as Texture2D;
			// The expression gives 0 on the first pass (1/2) and 1 on the second (2/2), so with
			// the loop increment the body runs exactly twice.
			i = ++i / 2;
			yield return new WaitForSeconds(0.5f);
		}
	}
		
	void OnCollisionEnter(Collision col)
	{
		gameCtrl = Camera.main.camera.GetComponent<CW_BC_GameController>();
		if (col.gameObject.tag == "CW_BumperCar")
		{
            dragableCtrl = col.gameObject.GetComponent<CW_BC_Dragable>();
            // Contacts from a car that is not being dragged are ignored and do not set
            // hasCollidedOnce.
            if (!dragableCtrl.isDraggingCar) return;
            
			if(!hasCollidedOnce)
			{
				carScript = col.gameObject.GetComponent<CW_BC_CarController>();
				string objName = carScript.alphabetText;
				if (name == objName)
				{
					int count = carScript.incrementCorrectAttemptsCount();
					gameCtrl.addFreePositionInArray(transform.position);
					gameCtrl.playBumperCorrectSound(name, count);
					gameCtrl.removeObjectFromTextBaseArray(gameObject);
					Destroy(gameObject);

				}
				else 
				{
					// The coroutine's first pass runs at once and sets the normal textures. The
					// red textures set just after it therefore show until its second pass restores
					// the normal ones half a second later.
					StartCoroutine("animateTextBaseTextures");
					carScript.incrementWrongAttemptsCount();
					gameCtrl.playBumperWrongSound(carScript.objOnCar.name, carScript.alphabetText, name);
					
					GameObject glow = transform.FindChild("Ring_GlowLight").gameObject;
					renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath + "Glows/BumperCar_TextBase_Red_iPad-hd") as Texture2D;
					glow.renderer.material.mainTexture = LoadLocalGame.getAssetAccordingToAvailableResource(CW_BC_Constants.spritesPath + "Glows/BumperCar_TextGlow_Red-hd") as Texture2D;
				}
				hasCollidedOnce = true;
			}
		}
	}
	
	void OnCollisionExit (Collision col)
	{
		if (col.gameObject.tag == "CW_BumperCar")
		{
			hasCollidedOnce = false;
		}
	}

    public void enableOrDisableMyCollider(bool status)
    {
        if (status)
        {
            // Both changes wait 0.7 seconds. Calling again within that time adds another Invoke
            // rather than replacing the first.
            Invoke("enableCollider", 0.7f);
        }
        else
        {
            Invoke("disableCollider", 0.7f);
        }
    }

    private void enableCollider()
    {
        gameObject.collider.enabled = true;
    }

    private void disableCollider()
    {
        gameObject.collider.enabled = false;
    }

}
