	/// <summary>
	/// Four states; squidAnimationStates declares the same names in the same order.
	/// </summary>
	public enum FishAnimationStates
	{
		idle,
		grabbed,
		seated,
		questionTransition
	}
