	/// <summary>
	/// Two phrase slots, FirstPhrase 0 and SecondPhrase 1.
	/// </summary>
	enum CurrentPhrase
	{
		FirstPhrase,
		SecondPhrase
	}
