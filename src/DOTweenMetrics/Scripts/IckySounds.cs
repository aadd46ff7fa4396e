	/// <summary>
	/// Three entries, s_yummy through s_nono, valued 0 to 2.
	/// </summary>
	public enum ickySounds
	{
		s_yummy,
		s_eating,
		s_nono
	}
