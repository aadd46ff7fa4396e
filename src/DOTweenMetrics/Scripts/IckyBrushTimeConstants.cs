	/// <summary>
	/// Eleven states, each ending in _On, covering idle blinking, gargle steps and toothpaste
	/// steps.
	/// </summary>
	public enum AnimationStates_IckyBrushTime
	{
		idleBLinkingState_On,
		gargle_On,
		gargle_MouthFilled_On,
		gargle_Throw_On,
		gargle_End_On,
		toothPaste_Start_On,
		toothPaste_Idle_On,
		toothPaste_Left_On,
		toothPaste_Right_On,
		toothPaste_Gargle_On,
		toothPaste_EndSparkle_On
	}
