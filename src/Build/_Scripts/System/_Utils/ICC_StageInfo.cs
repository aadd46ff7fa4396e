/*
 * Plain data record for one stage's sprites, positions, tag and assets; its private constructor
 * allows creating it only from inside this class.
 */
using UnityEngine;
using System.Collections;

public class ICC_StageInfo
{
	public string stageSpriteName;
	public Vector3 stagePosition;
	public int stageTag;

	public string stageBgSpriteName;
	public Vector3 stageBgPosition;

	public ArrayList stageAssets;

	private ICC_StageInfo()
	{

	}
}
