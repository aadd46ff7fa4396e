	/// <summary>
	/// Three crab states, idle, blink and snap, valued 0 to 2.
	/// </summary>
	public enum CrabAnimationStates
	{
		idle,
		blink,
		snap
	}
