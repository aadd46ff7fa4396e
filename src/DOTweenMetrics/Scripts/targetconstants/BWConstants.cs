/// <summary>
/// BWGameStateUnknown is -1, leaving Guessed at 0; number sequences run 0 to 4.
/// </summary>
public enum BWGameState
{	BWGameStateUnknown = -1,
	BWGameStateGuessed,
	BWGameStateResetting
	
}
public enum BWNumberSequence
{
	BWNumberSequenceInOrder,
	BWNumberSequenceRandom,
	BWNumberSequenceReverse,
	BWNumberSequenceNumberAsked,
	BWNumberSequenceStartingPoint
}
