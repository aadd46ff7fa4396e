using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A component with no fields; Unity calls its empty Start and Update each frame.
/// </summary>
public class EventData : MonoBehaviour
{
 
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
