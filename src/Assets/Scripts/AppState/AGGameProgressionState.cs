// Category status values as CoreDataManager keeps them (ints): the category is being played, or its last level is passed.
// Int constants, not an enum: callers compare them with the int from getCategoryStatus() and pass them to setCategoryStatus(int).
public static class AGGameProgressionState
{
	public const int AGGameProgressionStateCurrent = 0;
	public const int AGGameProgressionStateComplete = 1;
}
