public enum MPPeacockState
{
	unknown,
	MPPeacockStateClose,
	MPPeacockStateOpen,
	MPPeacockStateOpenning,
	MPPeacockStateVanish,
	MPPeacockStateFlying,
	MPPeacockStateFlying2,
	MPPeacockStateIdle,
	MPPeacockStateBouncy
	
}
public enum MPPeacockLetterType
{
	MPPeacockLetterTypeCapital,
	MPPeacockLetterTypeSmall,
	MPPeacockLetterTypeBoth
}
public enum MPMatchingType
{
	MPMatchingCapitals,
	MPMatchingSmalls,
	MPMatchingBoth,
	MPMatchingCapitalToSmall
}
