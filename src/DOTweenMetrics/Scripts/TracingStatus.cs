	/// <summary>
	/// Trace kinds and three speed flags; the flags are sequential 0 to 2, not bit masks.
	/// </summary>
	enum TraceType{
		GuidePhrase,
		TracingPhrase
	}
	
	enum TracingStatusFlags{
		TooFastFlagEnabled,
		TooSlowFlagEnabled,
		NormalFlagEnabled
	}
