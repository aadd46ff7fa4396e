	/// <summary>
	/// Same two members twice: internal ScreenTouchStatus and public ScreenToucheStatus.
	/// </summary>
	enum ScreenTouchStatus
	{
		Enabled,
		Disabled
	}

	public enum ScreenToucheStatus
	{
		Enabled,
		Disabled
	}
