	/// <summary>
	/// Four seat states valued 0 to 3, idle first and occupied last.
	/// </summary>
	public enum BusSeatAnimationStates
	{
		idle,
		openLid,
		closeLid,
		occupied
	}
