	/// <summary>
	/// Five bus states; outOfScreen is 0, so an unset field of this type holds it.
	/// </summary>
	public enum BusStates
	{
		outOfScreen,
		idle,
		moving,
		filled,
		notYetTraveled
	}
