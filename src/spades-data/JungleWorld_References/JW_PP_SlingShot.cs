/*
 * Animates a catapult through three textures driven by the public state field. Setting state_1
 * shows the first frame and hides the strings and nail. Update then steps to state_2 and on to
 * state_3, each after a 0.1 second coroutine delay, and state_3 is the resting frame.
 */
using UnityEngine;
using System.Collections;

public class JW_PP_SlingShot : MonoBehaviour {

    public GameObject string_1;
    public GameObject string_2;
    public GameObject woodenNail;
    
	/// <summary>
	/// Public so other components can set state_1 to start the release sequence.
	/// </summary>
	public SlingStates  state  = SlingStates.state_3;

	void Start () 
    {
	    state       = SlingStates.state_3;
        // Strings and nail start hidden; only setRendererEnabled brings them back.
        setRendererDisabled();
	}
    
    public void setRendererDisabled()
    {
        string_1.renderer.enabled       = false;
        string_2.renderer.enabled       = false;
        woodenNail.renderer.enabled     = false;
    }
    
    public void setRendererEnabled()
    {
        string_1.renderer.enabled       = true;
        string_2.renderer.enabled       = true;
        woodenNail.renderer.enabled     = true;
    }
    
    /// <summary>
    /// The new state applies only after the wait, so each texture stays visible for at least 0.1
    /// seconds.
    /// </summary>
    private IEnumerator changeStateWithDelay(SlingStates stateVal)
    {
        yield return new WaitForSeconds(0.1f);
        state   = stateVal;
    }
	
	// Update is called once per frame
	void Update () 
    {
	    // Update reapplies the texture for the current state on every frame, not just when the
	    // state changes.
	    if(state == SlingStates.state_1)
	    {
	        this.renderer.material.mainTexture    = Resources.Load(JW_PP_Constants.slingPath + "catapult01") as Texture2D;
            this.setRendererDisabled();
            StartCoroutine("changeStateWithDelay", SlingStates.state_2);
	    }
	    else if(state == SlingStates.state_2)
	    {
	        this.renderer.material.mainTexture     = Resources.Load(JW_PP_Constants.slingPath + "catapult02") as Texture2D;
            StartCoroutine("changeStateWithDelay", SlingStates.state_3);
	    }
	    else if(state == SlingStates.state_3)
	    {   
	        // state_3 starts no coroutine, so the cycle stops here until the state is changed from
	        // outside.
	        this.renderer.material.mainTexture     = Resources.Load(JW_PP_Constants.slingPath + "catapult03") as Texture2D;
            
	    }
	}
	
	public enum SlingStates
	{
	    state_1,
	    state_2,
	    state_3
	}
}
