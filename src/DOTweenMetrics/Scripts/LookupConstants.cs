	/// <summary>
	/// Three target kinds here and four target display states below, each counting from 0.
	/// </summary>
	public enum TargetTypes
	{
		TrainCart,
		MarqueeBalloon,
		MerryGoRoundSeat
	}
	
	
	public enum TargetStates
	{
		collapsed,
		displayed,
		animating,
		hidden
	}
