/*
 * Abstract base giving layers a default 800x1280 size.
 */
using UnityEngine;

public abstract class ICC_Layer : MonoBehaviour
{
	public int width = 800;
	public int height = 1280;
}
