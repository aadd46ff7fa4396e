	/// <summary>
	/// Nine states, CWOlleyBow at 0 through CWOlleyIdle at 8.
	/// </summary>
	public enum CWOlleyStates{
		CWOlleyBow,
		CWOlleyHat,
		CWOlleyBlink,
		CWOlleyLookUp,
		CWOlleyTeeth,
		CWOlleyWandMove,
		CWOlleyWand,
		CWOlleyNo,
		CWOlleyIdle
	}
