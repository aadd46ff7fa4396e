/*
 * Drives a fish Animator: it fires the appear trigger on start and sets the jump flag on request.
 * When jumpingDidFinished runs, it reports the fish back to its plate, if one is assigned.
 */
using System.Xml.Serialization;
using UnityEngine;

public class FishScript : MonoBehaviour
{
		private Animator animator;
		public PlateLayerScript plate;
		
		// Use this for initialization
		void Start()
		{
				animator = gameObject.GetComponent<Animator>();
				animator.SetTrigger("FishAppear");
				
		}
		
		// Update is called once per frame
		void Update()
		{
				
		}
		
		public void startJumpAnimation()
		{
				animator.SetBool("shouldJump",true);	
		}
	
		public void jumpingDidFinished()
		{
				if (plate != null)
				{
						plate.fishFinishedDisappearingInWater(this);
				}
		}
}
