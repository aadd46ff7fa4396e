/// <summary>
/// Both enumerations set unknown to -1, so their first real value is 0.
/// </summary>
public enum MAIckyAnimationState
{
	unknown = -1,
	giggle,
	celebration,
	want,
	idle,
	wrong
}

public enum MAAnimalsState
{
	unknown = -1,
	yes,
	no
}
