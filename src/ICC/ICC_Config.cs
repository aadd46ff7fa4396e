/*
 * Groups cloth name-tag constants; NONE_TAG has the value 0.
 */
using UnityEngine;

public class ICC_Config
{
	public class ClothNameTag
	{
		public const int NONE_TAG = 0;
	}
}
