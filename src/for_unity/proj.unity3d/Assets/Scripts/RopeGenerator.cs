/*
 * Builds a chain of rope-link copies between two pillar objects and joins each link to its
 * neighbour with CharacterJoints, so the physics engine holds the rope together.
 * createRopeSegments sets the link's texture, scale and shader, then works out how many links fit
 * between the pillars. It spawns the links left to right as children of this object, then moves
 * the right pillar to sit just past the last link and joins it on.
 */
using UnityEngine;


public class RopeGenerator : MonoBehaviour {
	private const float WESW_CAMERA_CHANGE_RATIO = 40;
	
	public GameObject leftPillar;
	public GameObject rightPillar;
	public GameObject ropeLink;
	public int ropeSegemnts;
	public float ropeSegementWidth ;
	
	private GameObject lastRopeSegemnt;
	private float ropeWidth = 3.0f;
	private float ropeHeight = 0.14f;
	private float halfPillarWidth = 1.25f;
	
	void Start () {
		
	}
	
	public void createRopeSegments(bool isGreenColor){
		Texture ropeTexture = null;
		if(isGreenColor){
			ropeTexture = (Texture)LoadLocalGame.getAssetAccordingToAvailableResource("WhatElseStartWith/WhatElseStartWith_ropeChunkRed");
		}else{
			ropeTexture = (Texture)LoadLocalGame.getAssetAccordingToAvailableResource("WhatElseStartWith/WhatElseStartWith_ropeChunkRed");
		}
		
		ropeLink.renderer.material.mainTexture = ropeTexture;
		ropeLink.transform.localScale = new Vector3( ropeWidth, ropeHeight, 1);
		
		Shader unlit = Shader.Find("Unlit/Transparent");
		ropeLink.renderer.material.shader = unlit;
		

		// Each link's spacing equals its X scale, so neighbouring links just touch end to end.
		ropeSegementWidth = ropeWidth;
		
		float totalLength = Vector3.Distance(leftPillar.transform.localPosition, rightPillar.transform.localPosition);
		totalLength = totalLength - 2.5f;
        // For pillars 10 units apart: 10 - 2.5 = 7.5, and 7.5 / 3 = 2.5, which truncates to 2,
        // plus one gives 3 links.
        float floatValue = (totalLength / ropeSegementWidth);
        ropeSegemnts = (int) floatValue + 1;
		// The first link's centre sits half a pillar width plus half a link width to the right of
		// the left pillar.
		Vector3 currentSegemntPos = leftPillar.transform.position + Vector3.right*(halfPillarWidth + ropeSegementWidth/2);
		
		for (int i= 0 ; i< ropeSegemnts; i++){
		GameObject newRope = Instantiate(ropeLink, 
				currentSegemntPos, 
				Quaternion.identity) as GameObject;
		newRope.transform.parent = this.gameObject.transform;
		
		CharacterJoint currentSegment = newRope.GetComponent<CharacterJoint>();
		// lastRopeSegemnt holds the link from the previous iteration. When there is only one
		// segment, only this branch runs, so the right pillar is neither moved nor joined.
		if(i == 0){
			currentSegment.connectedBody = leftPillar.rigidbody;
				
			}else if(i == (ropeSegemnts - 1)){
				
			CharacterJoint endJoint = rightPillar.GetComponent<CharacterJoint>();
			rightPillar.transform.localPosition = new Vector3(currentSegemntPos.x +ropeSegementWidth/2+halfPillarWidth, -6.875f, 0);
			endJoint.connectedBody = currentSegment.rigidbody;
				
			currentSegment.connectedBody = lastRopeSegemnt.rigidbody;
				
		}else{
			currentSegment.connectedBody = lastRopeSegemnt.rigidbody;
		}
		
		currentSegemntPos =  new Vector3(currentSegemntPos.x+ropeSegementWidth, -6.875f, 0);
		lastRopeSegemnt = newRope;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
