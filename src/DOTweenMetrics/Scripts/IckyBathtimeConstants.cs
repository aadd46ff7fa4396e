/// <summary>
/// Game states, animation states and a two-value shower state for the IckyBathtime scene.
/// </summary>
public enum IckyBathtime_GameStates
	{
		showerOnIdle,
		showerOffIdle,
		curtained,
		hotWaterOn,
		coldWaterOn,
		scrubbing,
		shampooing,
		towelDry,
		dancing
	}
	
	
	/// <summary>
	/// turnShowerOn is pinned to 0, and the rest count up from it to petCurtainClose at 15.
	/// </summary>
	public enum IckyBathtime_AnimationStates
	{
		turnShowerOn = 0,
	    idleWithNoAction,
	    idleWithShowerOn,
		idleWithShowerOff,
		hotWaterOn,
		coldWaterOn,
		coldWaterLoop,
		coldWaterOff,
		scrubbing,
		shampooing,
		towelDry,
		tickle,
		swipped,
		dance,
		petCurtainOpen,
		petCurtainClose
	}
	
	public enum IckyBathtime_ShowerState
	{
		showerOn,
	    showerOff
	}
