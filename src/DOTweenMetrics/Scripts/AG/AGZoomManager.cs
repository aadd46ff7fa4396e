/// <summary>
/// Three icon kinds, game, book and video, valued 0 to 2.
/// </summary>
public enum AGHSIconType
{
	 AGHSIconTypeGame,
	 AGHSIconTypeBook,
	 AGHSIconTypeVideo
}
