	/// <summary>
	/// Same names and values as FishAnimationStates, as a separate type.
	/// </summary>
	public enum squidAnimationStates
	{
		idle,
		grabbed,
		seated,
		questionTransition
	}
