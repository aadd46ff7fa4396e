	/// <summary>
	/// Open and closed states; isOpen is 0, so it is the default.
	/// </summary>
	public enum SliderMenuStates
	{
		isOpen,
		isClose
	}
