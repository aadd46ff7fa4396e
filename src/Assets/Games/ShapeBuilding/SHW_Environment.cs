using UnityEngine;

/// <summary>
/// Holds background materials and a sprite set in the Inspector; it has no runtime logic.
/// </summary>
public class SHW_Environment : MonoBehaviour
{
	public Material[] backgroundMaterials;
	public GameObject BackgroundSprite;
	// Use this for initialization
	void Start () 
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
