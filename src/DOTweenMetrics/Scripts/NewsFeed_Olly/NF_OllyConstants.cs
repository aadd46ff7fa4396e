	/// <summary>
	/// Seven states: unknown at 0, then six olly_ animation names.
	/// </summary>
	public enum NF_OllyStates{
		unknown,
		olly_idle,
		olly_walking,
		olly_walking2,
		olly_blinking,
		olly_handsUp,
		olly_stretch,
	}
