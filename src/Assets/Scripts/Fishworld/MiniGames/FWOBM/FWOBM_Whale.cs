using UnityEngine;

// On the Main Camera: the whale at the right edge that the bubbles are fed to; its texture follows the math operation.
public class FWOBM_Whale : MonoBehaviour
{
	public GameObject whale;
	private int textureNumber = 1;

	public void FWOBM_CreateWhale()
	{
		GameObject createdGameobject = null;
		whale = createdGameobject.CreateSpriteWithSize("FWOBM_Whale", 300f, 260f, false);
		whale.transform.position = new Vector3(FWOBM_Constants.screenWidth * 0.40625f + AGUtility.DeviceWidthOffset(), -FWOBM_Constants.screenHeight * 0.2f, -50);
		whale.SetTexture2D("FW_ObjectBasedMath/Textures/FW_Whale" + textureNumber);
	}

	public void SetTextureNumber(int number)
	{
		textureNumber = number;
	}
}
