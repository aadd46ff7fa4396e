/*
 * Keeps a MediaPlayerCtrl reference and draws a zero-sized, unlabeled GUI button whose press does
 * nothing.
 */
using UnityEngine;

public class MedaiPlayerSampleGUI : MonoBehaviour
{
    public MediaPlayerCtrl scrMedia;
 	
	void OnGUI()
	{
		if(GUI.Button(new Rect(0,0, 0, 0), string.Empty))
		{
           
		}
    }
}
