/*
 * Static helpers clone the ICC_Sprite prefab and texture it from a path under ResourceGamePath. A
 * lazily created shared instance is also exposed.
 */
using UnityEngine;

// Class is just a utility class for future dev in creation of native object creation.

public class ICC_ObjectHandler : Object
{
    public static ICC_ObjectHandler SharedInstance
    {
        get
        {
            // Created on first access; later reads return the same instance.
            if (sharedInstance == null)
            {
                sharedInstance = new ICC_ObjectHandler();
            }
            return sharedInstance;
        }
    }

    static ICC_ObjectHandler sharedInstance;
	public static string ResourceGamePath = "ICC/Sprites/";

	void Update()
	{
		
	}

	public static GameObject CreateEmptyGameObject()
	{
		GameObject objInCloned = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource("ICC/Prefabs/ICC_Sprite")) as GameObject;
        // Clones are placed at z = -1.
        objInCloned.transform.position = new Vector3(0, 0, -1);
		return objInCloned;
	}

	/// <summary>
	/// The clone is always named "Object1", whatever objName is. The texture is loaded from
	/// ResourceGamePath + objName, drawn with Unlit/Transparent and scaled to its pixel width and
	/// height. If no texture is found, texture2D is null and reading its width throws.
	/// </summary>
	public static GameObject CreateSpriteWithName(string objName)
    {		
		GameObject gameObject = CreateEmptyGameObject();
		if(gameObject)
		{
        	gameObject.name = "Object1";
        	
		    Texture2D texture2D;
		    texture2D = LoadLocalGame.getAssetAccordingToAvailableResource(ResourceGamePath + objName) as Texture2D;		
        	gameObject.renderer.material.mainTexture = texture2D;
        	gameObject.renderer.material.shader = Shader.Find("Unlit/Transparent");
        	gameObject.transform.localScale = new Vector3(texture2D.width, texture2D.height, 1);	
		}
		return gameObject;
    }
}
