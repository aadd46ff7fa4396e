	/// <summary>
	/// Vertical entries hold signed values (up 1, still 0, down -1); left is 2 and right is 3.
	/// </summary>
	enum BounceDirection
	{
		BounceDirectionGoingUp = 1,
		BounceDirectionStayingStill = 0,
		BounceDirectionGoingDown = -1,
		BounceDirectionGoingLeft = 2,
		BounceDirectionGoingRight = 3
	}
