	
	/// <summary>
	/// Phrase kinds, plus four game modes mirrored in PondShapesHome.GameModes.
	/// </summary>
	enum PhraseType{
		Inroduction,
		Story
	}
	
	
	enum GameModes{
		mode_same,
		mode_similiar,
		mode_counting,
		mode_different
	}
