/// <summary>
/// Three enumerations with the same members, None at 0 through RotatedDisc at 6.
/// </summary>
public enum Samples
{
	None,
	Samples2,
	Samples4,
	Samples8,
	Samples16,
	Samples32,
	RotatedDisc
}

public enum SamplesABC
{
	None,
	Samples2,
	Samples4,
	Samples8,
	Samples16,
	Samples32,
	RotatedDisc
}

public enum SamplesTracingLowerCase
{
	None,
	Samples2,
	Samples4,
	Samples8,
	Samples16,
	Samples32,
	RotatedDisc
}
