/*
 * Holds shared static values for the game: its index numbers and Resources folder paths for ammo
 * sprites and sounds.
 */
using UnityEngine;

public class SK_Constants {

    //CATEGORY
    public static int SK_GAME_INDEX     = 12;
    /// <summary>
    /// No initializer, so this reads 0 until something assigns it.
    /// </summary>
    public static int SK_CAT_INDEX;
    
    //PATHS
    public static string AMMO_SPRITES   = "JW_SlingKing/Sprites/Background/";
    
    public static string _VO            = "JW_SlingKing/VONSFX/";
    public static string _LETTER_NAMES  = "JW_SlingKing/VONSFX/LETTER_NAMES/";
    public static string _NEWSOUNDS     = "JW_SlingKing/VONSFX/NewSounds/";
}
