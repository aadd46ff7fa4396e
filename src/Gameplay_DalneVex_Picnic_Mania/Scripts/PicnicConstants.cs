// Bee World Picnic's constants: its Resources folders, its idle and question timers, and what a plate and a tray hold
// (in food units: a food takes its foodUnitSize).
public class PicnicConstants
{
	public static string plistPath = "BW_Picnic/Data/";
	public static string prefabPath = "BW_Picnic/Prefabs/";
	public static string texturePath = "BW_Picnic/Textures/";

	// Seconds without a touch before the idle events (tutorials, voice-overs).
	public static float NO_INTERACTION_TIME = 10.0f;
	// Seconds a question stays after the first levels (they keep it 25 s).
	public static float QUESTION_EXPIRY_TIME = 20.0f;

	public static int kPlateLimit = 6;
	public static int kTrayLimit = 6;
}
