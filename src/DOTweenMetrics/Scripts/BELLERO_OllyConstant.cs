/// <summary>
/// Seven states valued 0 to 6 in listed order, idle first.
/// </summary>
public enum BELLERO_OllyStates
	{
		idle,
		hit,
		hit2,
		jump_1,
		jump_2,
		rightPlatform_Idle,
		takeOutStick
	}
