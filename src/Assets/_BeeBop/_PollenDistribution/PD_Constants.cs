/*
 * Shared compile-time constants for the pollen game: reference screen size, resource folder
 * prefixes, screen positions and depths, skill names used for environments, and sound clip paths.
 * Every path is built by concatenating onto PD_HOME_DIR, so changing that folder moves all of
 * them.
 */
using UnityEngine;

public class PD_Constants 
{
	public PD_Constants()
	{
		
	}
	
	//resolution related
	public const int DEVICE_WIDTH = 1024;
	/// <summary>
	/// Reference resolution in pixels.
	/// </summary>
	public const int DEVICE_HEIGHT = 800;

	/// <summary>
	/// The trailing slash lets the other constants append folder and file names directly;
	/// CreateBasketWithPrefab appends a prefab name to PD_PREFAB.
	/// </summary>
	public const string PD_HOME_DIR = @"PollenDistribution/";
	public const string PD_RESOURCE_PATH = PD_HOME_DIR + "Sprites/";
	public const string PD_PREFAB = PD_HOME_DIR + "Prefabs/";
    public const string PD_SOUNDS_PATH = PD_HOME_DIR + "Sounds/";
    public const string PD_VOICEOVER_PATH = PD_SOUNDS_PATH + "Voiceovers/";
    public const string PD_SFX_PATH = PD_SOUNDS_PATH + "Sfx/";
	public const string PD_DATA_PLIST_PATH = PD_HOME_DIR + "Data_Plists/";
	
	//positions    
	public const int POS_Y_BEES = -220;
	public const int POS_Y_PLATES = -300;
	public const int POS_Y_HAND = 100;
	
	/// <summary>
	/// Depths run hand −400, pollen −380, plates −350, bees −150; PD_Basket.PopClump returns a
	/// released clump to POS_Z_POLLENS.
	/// </summary>
	public const int POS_Z_BEES = -150;
	public const int POS_Z_PLATES = -350;
	public const int POS_Z_POLLENS = -380;
	public const int POS_Z_HAND = -400;
	
	//skills
	public const string SKILL_MULTIPLES = "multiples";
	public const string SKILL_FACTORS = "factors";
	public const string SKILL_DIVISION = "division";
	public const string SKILL_TRANSITION = "transition";
	public const string SKILL_MULTIPLICATION = "multiplication";

	//sound related
	//intro
	public const string SOUND_INTRO1 = PD_SOUNDS_PATH + "pollen_math_intro_1";
    
    public const string SOUND_INTRO2 = PD_SOUNDS_PATH + "flowers_divide_todo_1A";
    public const string SOUND_IDLE1 = PD_SOUNDS_PATH + "pollen_math_todo_1";
    public const string SOUND_IDLE2a = PD_SOUNDS_PATH + "pollen_math_todo_2a";
    public const string SOUND_IDLE2b = PD_SOUNDS_PATH + "pollen_math_todo_2b";
    public const string SOUND_IDLE3 = PD_SOUNDS_PATH + "pollen_math_todo_3_A";
    public const string SOUND_YOU_FOUND_THE = PD_SOUNDS_PATH + "all_find_1";
    
    public const string SOUND_WITH1 = PD_SOUNDS_PATH + "divide_remainder_info_3a";
    public const string SOUND_WITH2 = PD_SOUNDS_PATH + "divide_remainder_info_4a";
    public const string SOUND_LEFT_OVER = PD_SOUNDS_PATH + "divide_remainder_info_3b";
    public const string SOUND_REMAINING = PD_SOUNDS_PATH + "divide_remainder_info_4b";
    
    public const string SOUND_WORD_POLLEN = PD_SOUNDS_PATH + "word_pollen";
    
    public const string SOUND_BREAKS_INTO = PD_SOUNDS_PATH + "divide_basic_info_1";
    public const string SOUND_DIVIDES_INTO = PD_SOUNDS_PATH + "divide_basic_info_2";
    public const string SOUND_SEPERATES_INTO = PD_SOUNDS_PATH + "divide_basic_info_3";
    public const string SOUND_SPLITS_INTO = PD_SOUNDS_PATH + "divide_basic_info_4";
    public const string SOUND_DIVIDED_BY = PD_SOUNDS_PATH + "divide_basic_info_5";
    public const string SOUND_MULTIPLIED_BY = PD_SOUNDS_PATH + "multiply_basic_info_1";
    public const string SOUND_POLLEN_GRAINS = PD_SOUNDS_PATH + "pollen_math_idle_2_A";
    
    
    public const string SOUND_HINT1 = PD_SOUNDS_PATH + "flowers_divide_hint_1A";
    
    
    public const string SOUND_BREAK = PD_SOUNDS_PATH + "divide_basic_todo_3a";
    public const string SOUND_SEPERATE = PD_SOUNDS_PATH + "divide_basic_todo_8a";
    public const string SOUND_DIVIDE = PD_SOUNDS_PATH + "divide_basic_todo_5a";
    public const string SOUND_SPLIT = PD_SOUNDS_PATH + "flowers_divide_todo_5a";
    
    public const string SOUND_INTO1 = PD_SOUNDS_PATH + "divide_basic_todo_3b";
    public const string SOUND_PARTS = PD_SOUNDS_PATH + "divide_basic_todo_3c";
    public const string SOUND_PART = PD_SOUNDS_PATH + "divide_basic_todo_4c";
    public const string SOUND_PLATES = PD_SOUNDS_PATH + "divide_basic_todo_11c";
    
    public const string SOUND_IS = PD_SOUNDS_PATH + "word_is";
    public const string SOUND_TIMES = PD_SOUNDS_PATH + "divide_basic_todo_1";
    public const string SOUND_TIMES2 = PD_SOUNDS_PATH + "multiply_basic_info_2";

    
    public const string SOUND_POLLEN_SELECT = PD_SOUNDS_PATH + "PD_pollen_select";
    
    /// <summary>
    /// The space belongs to the resource name and must match the asset.
    /// </summary>
    public const string SOUND_BEE_TAP1 = PD_SOUNDS_PATH + "PD_voice_eye rub";
    public const string SOUND_BEE_TAP2 = PD_SOUNDS_PATH + "PD_voice_eyeclose";
    
    public const string SOUND_BEE_FLY = PD_SOUNDS_PATH + "PD_smallbee_01";    
    

    //number
    public const string SOUND_NUMBER = PD_SOUNDS_PATH + "PD_number_";
    
    /// <summary>
    /// Named number clips cover only 0 to 20.
    /// </summary>
    public const string SOUND_0 = PD_SOUNDS_PATH + "PD_number_0";
    public const string SOUND_1 = PD_SOUNDS_PATH + "PD_number_1";
    public const string SOUND_2 = PD_SOUNDS_PATH + "PD_number_2";
    public const string SOUND_3 = PD_SOUNDS_PATH + "PD_number_3";
    public const string SOUND_4 = PD_SOUNDS_PATH + "PD_number_4";
    public const string SOUND_5 = PD_SOUNDS_PATH + "PD_number_5";
    public const string SOUND_6 = PD_SOUNDS_PATH + "PD_number_6";
    public const string SOUND_7 = PD_SOUNDS_PATH + "PD_number_7";
    public const string SOUND_8 = PD_SOUNDS_PATH + "PD_number_8";
    public const string SOUND_9 = PD_SOUNDS_PATH + "PD_number_9";
    public const string SOUND_10 = PD_SOUNDS_PATH + "PD_number_10";
    public const string SOUND_11 = PD_SOUNDS_PATH + "PD_number_11";
    public const string SOUND_12 = PD_SOUNDS_PATH + "PD_number_12";
    public const string SOUND_13 = PD_SOUNDS_PATH + "PD_number_13";    
    public const string SOUND_14 = PD_SOUNDS_PATH + "PD_number_14";    
    public const string SOUND_15 = PD_SOUNDS_PATH + "PD_number_15";    
    public const string SOUND_16 = PD_SOUNDS_PATH + "PD_number_16";    
    public const string SOUND_17 = PD_SOUNDS_PATH + "PD_number_17";    
    public const string SOUND_18 = PD_SOUNDS_PATH + "PD_number_18";    
    public const string SOUND_19 = PD_SOUNDS_PATH + "PD_number_19";    
    public const string SOUND_20 = PD_SOUNDS_PATH + "PD_number_20";    


	//feedback VO
	public const string SOUND_CORRECT1 = PD_SOUNDS_PATH + "yay_03";
    
}
