/*
 * Shared constants for the dress-up game: resource folder prefixes, layout offsets, z depths for
 * layering Icky, accessories and overlays, and the resource paths of every sound effect and
 * voiceover.
 */
using UnityEngine;

public class ICC_Constants 
{
	#region Files Path
	/// <summary>
	/// Folder prefixes for resource loading; each ends in a slash so a file name can be appended
	/// directly.
	/// </summary>
	public const string ICC_HOME_DIR = "ICC/";
	public const string ICC_RESOURCE_PATH = "ICC/Sprites/";
	public const string ICC_REFERENCE_PATH = "ICC/Sprites/References/";
	public const string ICC_SOUNDS_PATH = "ICC/Sounds/";
	public const string ICC_VOICEOVER_PATH = "ICC/Sounds/Voiceovers/";
	public const string ICC_SFX_PATH = "ICC/Sounds/Sfx/";
	public const string ICC_PREFAB_PATH = "ICC/Prefabs/";
	public const string SHW_SOUNDS_PATH = "SHW_DrawingShapes/Sounds/";
	#endregion

	#region Positions BG/Banners/Icky Constants
	public const int ICC_TRANSPARENT_CLOTH_TAG = 0;

	// background factor is used for reposition of the bg after camera entering into the next background view.
	public const float ICC_BG_SPEED_FACTOR = 0.66f;

	public const float ICC_SHELF_OFFSET = 416;
	
	public const float ICC_BG_OFFSET = 274.56f;
	public const int ICC_SHELF_MOVE_DISTANCE  = 100;
	/// <summary>
	/// Negative zero compares equal to zero, so Icky's position constant is 0.
	/// </summary>
	public const float ICC_POSITION_ICKY = -0f;
	
	public const string CUPBOARD_LAYER =	"cupboard";		
	#endregion
	
	#region Animation Constants
	public const float ICC_DRAG_BEGIN_ANIM_TIME = 0.5f;
	#endregion
	
	#region Z Position Constants
	/// <summary>
	/// Depths for large pieces. The unlock screen at -400 is the most negative, then accessories
	/// being placed at -300, Icky's head at -250 and the body at -150. ICC_Cupboard puts each
	/// dragged accessory copy at -300.
	/// </summary>
	public const int Z_POS_ICKY_HEAD = -250;
	public const int Z_POS_ICKY_BODY = -150;
	public const int Z_POS_UNLOCK_SCREEN = -400;
	public const int Z_POS_ACCESSORIES = -300;
	
	/// <summary>
	/// Small per-slot offsets that ICC_DataParser.GetZPositionForLocationType picks from an
	/// accessory's location type. Shoes and head share -1, and legs go furthest, to -6.
	/// </summary>
	public const int Z_POS_SHOES = -1;
	public const int Z_POS_POCKETS = -2;
	public const int Z_POS_UNDER_ARMS = -3;
	public const int Z_POS_NECK = -4;
	public const int Z_POS_ARMS  = -5;
	public const int Z_POS_LEGS = -6;
	public const int Z_POS_HEAD = -1;
	#endregion

	#region Sound File Constants
	/// <summary>
	/// Paths without extensions under the Sfx folder, written out in full rather than built from
	/// the path constants above. ICC_Cupboard plays SOUND_SELECT2 when an accessory is picked and
	/// SOUND_SWOOSH1 when a scroll is about to end.
	/// </summary>
	public const string SOUND_EYE_WEAR 			= "ICC/Sounds/Sfx/IC_eye_wear";
	public const string SOUND_HAIR_CUT 			= "ICC/Sounds/Sfx/IC_haircut_new";
	public const string SOUND_SHIRT_WEAR  		= "ICC/Sounds/Sfx/IC_shirt";
	public const string SOUND_SHIRT_WEAR2 		= "ICC/Sounds/Sfx/IC_shirt_b";
	public const string SOUND_SELECT1      		= "ICC/Sounds/Sfx/IC_select_01";
	public const string SOUND_SELECT2      		= "ICC/Sounds/Sfx/IC_select_02";
	public const string SOUND_POSITIVE_WIN1 	= "ICC/Sounds/Sfx/IC_positive_win_1";
	public const string SOUND_POSITIVE_WIN2 	= "ICC/Sounds/Sfx/IC_positive_win_2";
	public const string SOUND_SWOOSH1 			= "ICC/Sounds/Sfx/IC_swoosh";
	public const string SOUND_SURPRISE1 		= "ICC/Sounds/Sfx/IC_VO_surprise01";
	public const string SOUND_SURPRISE2 		= "ICC/Sounds/Sfx/IC_VO_surprise02";	
	public const string SOUND_SMILE1 			= "ICC/Sounds/Sfx/IC_VO_laugh01";
	public const string SOUND_SMILE2 			= "ICC/Sounds/Sfx/IC_VO_laugh02";
	public const string SOUND_BLINK1 			= "ICC/Sounds/Sfx/blink_01";
	public const string SOUND_BLINK2 			= "ICC/Sounds/Sfx/blink_08";
	public const string SOUND_LOOK 				= "ICC/Sounds/Sfx/vmote_01";
	public const string SOUND_LOOK2 			= "ICC/Sounds/Sfx/vmote_02";
		public const string SOUND_STAGE 			= "ICC/Sounds/Sfx/bg_change_hit_01b";
	public const string SOUND_RESET 			= "ICC/Sounds/Sfx/bg_change_accent_01";
	public const string SOUND_NOD = "ICC/Sounds/Sfx/IC_head_mm_mm";
	/// <summary>
	/// Voiceover clips live under ICC_VOICEOVER_PATH, and SOUND_FEEDBACK2 points to the 1A variant
	/// of the first feedback clip.
	/// </summary>
	public const string SOUND_INTRO1 = "ICC/Sounds/Voiceovers/icky_dressup_intro_1";
	public const string SOUND_INTRO2 = "ICC/Sounds/Voiceovers/icky_dressup_intro_2";
	public const string SOUND_FEEDBACK1 = "ICC/Sounds/Voiceovers/icky_dressup_feedback_1";
	public const string SOUND_FEEDBACK2 = "ICC/Sounds/Voiceovers/icky_dressup_feedback_1A";
	
	public const string SOUND_CAMERA_CLICK1 = "ICC/Sounds/Sfx/IC_sfx_camera_01";
	#endregion
}
