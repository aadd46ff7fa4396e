/*
 * Component that marks a GameObject as a sprite. Its static factories either create an empty named
 * object, or build one from a sprite-sheet frame or a texture through GameObject extension
 * helpers, set the Transparent/Unlit shader and an opaque white tint, then add this component and
 * return it.
 */
using UnityEngine;

public class ICC_Sprite : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public static ICC_Sprite CreateSprite(string name = "") 
	{
		ICC_Sprite sprite = (new GameObject(name)).AddComponent<ICC_Sprite>();
		return sprite;
	}
	public static ICC_Sprite CreateSprite(string gameObjectName, string frameName, string spriteSheetPath, bool isHD = true, bool collider = true) 
	{
		GameObject sprite = null;
		// The null local only serves as the receiver of a static extension call, which C# allows;
		// the returned object replaces it.
		sprite = sprite.CreateSpriteWithFrameName(gameObjectName, frameName, spriteSheetPath, isHD, collider);
		sprite.SetShader("Transparent/Unlit");
		sprite.renderer.material.color = new Color(1f, 1f, 1f, 1f);
		
		ICC_Sprite sp1 = sprite.AddComponent<ICC_Sprite>();
		return sp1;
	}
	
	public static ICC_Sprite CreateSpriteWithTextureName(string gameObjectName, string texturePath, float width, float height, bool isHD = true, bool collider = true) 
	{
		GameObject sprite = null;
		sprite = sprite.CreateSpriteWithTextureName(gameObjectName, texturePath, collider, isHD);
		sprite.SetShader("Transparent/Unlit");
		sprite.renderer.material.color = new Color(1f, 1f, 1f, 1f);
		sprite.ChangeVerticesSizeTo(width, height);
		
		ICC_Sprite sp1 = sprite.AddComponent<ICC_Sprite>();
		return sp1;
	}
	
	public void RemoveFromParent()
	{
		// Destroys the whole GameObject, not just this component.
		GameObject.Destroy(this.gameObject);
	}
}
