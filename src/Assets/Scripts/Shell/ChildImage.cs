// The child's picture and star count that the in-game top menus show: the prefab "HomeScreen/Prefabs/StarCountChildImage" carries
// this component, a "ChildImage" picture and a "StarCount" text (the object StarAnimation flies the reward star to).
using UnityEngine;

public class ChildImage : MonoBehaviour
{
	public const string PREFAB_PATH = "HomeScreen/Prefabs/StarCountChildImage";

	public TextMesh starCount;
	public GameObject childImage;

	void Awake()
	{
		starCount = transform.FindChild("StarCount").GetComponent<TextMesh>();
		childImage = transform.FindChild("ChildImage").gameObject;
	}

	void Start()
	{
		byte[] imageData = AGGameState.getChildImage();
		if (imageData != null && imageData.Length > 0)
		{
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(imageData);
			childImage.renderer.material.mainTexture = texture;
		}
		else
		{
			string defaultImageName = AGGameState.getChildDefaultImageName();
			if (defaultImageName == null || defaultImageName.Equals(string.Empty))
			{
				defaultImageName = "0";
			}
			childImage.renderer.material.mainTexture = Resources.Load("HomeScreen/Sprites/child_default_image_" + defaultImageName) as Texture2D;
		}
	}

	void Update()
	{
		starCount.text = string.Format("{0}", AGGameState.getStarCount());
	}

	public void disableStarCountAndImage()
	{
		starCount.gameObject.SetActive(false);
		childImage.SetActive(false);
	}
}
