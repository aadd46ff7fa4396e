/*
 * Base sprite component. Its static factories build a game object through the GameObject sprite
 * helpers, give it the "Transparent/Unlit" shader and an opaque white tint, and attach the
 * component. Start can apply spriteFrameName at run time.
 */
using UnityEngine;

public class RU_Sprite : MonoBehaviour
{
    public string spriteFrameName;
    public bool setFrameOnRunTime;
    public string spriteSheetPath;

    // Use this for initialization
    void Start()
    {
        if (spriteFrameName != null && setFrameOnRunTime == true)
        {
            this.gameObject.SetSpriteFrameWithName(spriteFrameName, true);
        }
    }
	
    // Update is called once per frame
    void Update()
    {
	}

    public static RU_Sprite CreateSprite(string name = "")
    {
        GameObject temp = new GameObject(name);
        RU_Sprite sprite = temp.AddComponent<RU_Sprite>();

        return sprite;
    }

	public static RU_Sprite CreateSpriteWithFrameName(string gameObjectName, string frameName, string ssPath, bool isHD = true, bool collider = true)
    {
		GameObject gameObject = null;
		gameObject = gameObject.CreateSpriteWithFrameName(gameObjectName, frameName, ssPath, isHD, collider);
        gameObject.SetShader("Transparent/Unlit");
        gameObject.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        RU_Sprite sprite = gameObject.AddComponent<RU_Sprite>();
        // Only this factory stores the sheet path on the component; the texture-name factory
        // leaves it unset.
        sprite.spriteSheetPath = ssPath;
        return sprite;
    }

	public static RU_Sprite CreateSpriteWithTextureName(string gameObjectName, string texturePath, float width, float height, bool isHD = true, bool collider = true)
    {
		GameObject gameObject = null;
		gameObject = gameObject.CreateSpriteWithTextureName(gameObjectName, texturePath, collider, isHD);
        gameObject.SetShader("Transparent/Unlit");
		
        gameObject.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        gameObject.ChangeVerticesSizeTo(width, height);
        RU_Sprite sprite = gameObject.AddComponent<RU_Sprite>();

        return sprite;
    }

    public void RemoveFromParent()
    {
        // Destroys the whole game object, not just this component; Unity carries out the
        // destruction at the end of the current frame.
        Destroy(this.gameObject);
    }
}
