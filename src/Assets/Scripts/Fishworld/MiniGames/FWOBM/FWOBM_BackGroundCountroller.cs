using UnityEngine;

// On the Main Camera: the whale game's sea and sky and the two waves between them; the main layer sets their textures
// per math operation and starts the waves rocking.
public class FWOBM_BackGroundCountroller : MonoBehaviour
{
	public GameObject seaBase;
	public GameObject skyBase;
	public GameObject wave1;
	public GameObject wave2;
	public bool waveMotion;

	private float waveY;

	public void RenderBackGround()
	{
		GameObject createdGameobject = null;
		float halfHeight = FWOBM_Constants.screenHeight / 2;

		seaBase = createdGameobject.CreateSpriteWithSize("FWOBM_SeaBase", 1365f, halfHeight, false);
		seaBase.transform.position = new Vector3(0, halfHeight / 2, 0);
		skyBase = createdGameobject.CreateSpriteWithSize("FWOBM_SkyBase", 1365f, halfHeight, false);
		skyBase.transform.position = new Vector3(0, -halfHeight / 2, 0);

		waveY = FWOBM_Constants.screenHeight * 0.1f;
		wave1 = createdGameobject.CreateSpriteWithSize("FWOBM_Wave1", 1365f, 80f, false);
		wave1.transform.position = new Vector3(0, waveY, -1);
		wave2 = createdGameobject.CreateSpriteWithSize("FWOBM_Wave2", 1365f, 80f, false);
		wave2.transform.position = new Vector3(0, waveY - 20f, -2);
	}

	void Update()
	{
		if(waveMotion == false)
			return;
		float swing = Mathf.Sin(Time.time) * 20f;
		wave1.transform.position = new Vector3(swing, waveY, -1);
		wave2.transform.position = new Vector3(-swing, waveY - 20f, -2);
	}
}
