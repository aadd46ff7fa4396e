/*
 * Holds shared, mutable static settings for the sing-along game: Resources paths, timing and
 * layout numbers, level limits, a colour and sound names.
 */
using UnityEngine;

public class SAS_Constants {
	public SAS_Constants ()
	{
	}
	/// <summary>
	/// Folder prefixes end with a slash so a file name can be appended directly.
	/// </summary>
	public static string _SPRITES = "SingAlongSong/Sprites/";
	public static string _PREFABS = "SingAlongSong/Prefabs/";
	public static string _SOUNDS = "SingAlongSong/Sounds/";
	public static string STORY_TO_PLAY = "ABCSong.mp4";
	public static string _BUBBLE_PARTICLE_SYSTEM = "SingAlongSong/Prefabs/BubblesParticleSystem";
	/// <summary>
	/// Path is relative to a Resources folder and has no extension, as Resources.Load in CSV_PARSER
	/// expects.
	/// </summary>
	public static string SingAlongSong_CSV = "Progression/SingAlongSong/CWSingAlongSongData";
	
	public static float DELTA_TIME_TO_PAUSE = 0.18f;
	public static float Tracing_Relaxation_Margin = 150.0f;
	public static float Temp_NickNackPosition_Y = -348.0f;
	public static float Temp_NickNackPosition_Z = -27.0f;
	public static int XOffset_ToConvert_IOSPosToAndroid = -683;
	
	public static float Slider_Texture_Width = 19.0f;
	public static float TraceHalfBall_Width = 10.5f;
	public static float particleBubbleSpeed = 150.0f;
	public static int SingAlongSong_CATEGORY_ID = 192;
	public static string SingAlongSong_CATEGORY_NAME= "Reading From Left To Right";
	public static int MinLevel=1;
	/// <summary>
	/// SAS_DataManager passes these to UnityEngine.Random.Range with ints, whose upper bound is
	/// exclusive, so levels 1 to 56 are drawn.
	/// </summary>
	public static int MaxLevel=57;
	
	/// <summary>
	/// Dividing by 255.0f keeps float division and maps the byte value to 0..1, so 167 becomes
	/// about 0.655, while 167/255 in ints would be 0.
	/// </summary>
	public static float RED = 167/255.0f;
	public static float GREEN = 17/255.0f;
	public static float BLUE = 135/255.0f;
	
	//VOICE OVER
	public static string ThatWasTooFast_VoiceOver = "all_prompt_faster_3";
	public static string TooSlow_VoiceOver = "all_prompt_slower_7";
	public static string LetTryThisAgain_VoiceOVer = "all_getting_better_5";
	public static string HeyLetSingASong_VoiceOVer = "all_song_intro_1_A1";
	public static string OnYourMarkGetSetGo_VoiceOver = "racing_intro_1";
	public static string SlideFromLeftToRight_VoiceOver = "abc_song_help_1";
	public static string SlideHereToBegin_VoiceOver = "abc_song_todo_1";
	public static string SlideToTheRight_VoiceOVer = "abc_song_help_2";
	public static string SlideYourFingersUnderTheWord_VoiceOver = "abc_song_help_3";
	public static string SliderUnderEachWordAsYouSingIt_VoiceOVer = "abc_song_todo_2";

    //SOUND EFFECT
    public static string BubbleTrain_SoundEffect = "bubble-train_02";
    public static string OblooTap_1_SoundEffect = "Oobloo_tap_08";
    public static string OblooTap_2_SoundEffect = "Oobloo_tap_10";
}
