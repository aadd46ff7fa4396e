/*
 * Holds one shared copy of storybook configuration parsed from a property-list text asset, and
 * answers per-page and per-book questions from it. ParsePlist fills allBooksData.
 * ReadDataForSelectedStoryBook then picks one book and its "Pages" list, and both must run before
 * any getter, since the getters index those hashtables directly. Each fetchLevelData call moves
 * currentLevel to the next page and copies that page's frame range and two positions into the
 * public properties, parsing them from brace-wrapped strings. Book-level getters read
 * selectedBookData, converting boxed plist numbers through GetAsFloat and GetAsInt.
 */
using System;
using System.Collections;
using UnityEngine;

   
public class SB_DataManager {
    
    /// <summary>
    /// StartFrame and EndFrame come from the page's "frameRange"; LastFrame comes from
    /// "LastFrameNumber" and falls back to EndFrame when that key is missing or unparseable.
    /// </summary>
    public int StartFrame{ get; set; }
    public int LastFrame{ get; set; }
    public int EndFrame{ get; set; }


    /// <summary>
    /// Positions stay in the plist's own coordinate space; the game controller converts them to
    /// world space.
    /// </summary>
    public float OblooPositionX { get; set; }

    public float OblooPositionY { get; set; }

    public float StarPositionX { get; set; }

    public float StarPositionY { get; set; }


    /// <summary>
    /// One Hashtable per page, indexed by currentLevel.
    /// </summary>
    private ArrayList bookAllPagesData;
    private Hashtable allBooksData;
    private Hashtable selectedBookData;
    /// <summary>
    /// Starts at -1 so the first fetchLevelData increments it onto page 0.
    /// </summary>
    private int currentLevel = -1;

    private SB_DataManager() {

    }

    /// <summary>
    /// Created eagerly with the private constructor, so every caller of GetInstance shares this one
    /// object.
    /// </summary>
    private static SB_DataManager instance = new SB_DataManager();

    public static SB_DataManager GetInstance{ get { return instance; } }

    /// <summary>
    /// Parse exceptions are logged and not rethrown, so callers get no signal that parsing failed.
    /// </summary>
    public void ParsePlist(TextAsset storyBookFile) {

        try {
            PListManager.ParsePListFile(storyBookFile.text, ref allBooksData);
        } catch(Exception message) {
            Debug.Log(message.ToString());
        }
} 

    /// <summary>
    /// The enum value is used as a position in the "StoryBooksData" array; a value past its end
    /// makes the ArrayList indexer throw ArgumentOutOfRangeException.
    /// </summary>
    public void ReadDataForSelectedStoryBook(AGBookIndex slectedGameIndex) {
        ArrayList storyBooks = (ArrayList)allBooksData["StoryBooksData"];
        selectedBookData = (Hashtable) storyBooks[((int)slectedGameIndex)];
        bookAllPagesData = (ArrayList)selectedBookData ["Pages"];

    }


    public void setCurrentLevel(int _levl) {
        currentLevel = _levl;
    }
    
    /// <summary>
    /// Order matters: the page index must advance before reading, and the frames must be set before
    /// LastFrame, because its fallback copies EndFrame.
    /// </summary>
    public void fetchLevelData() {
        SetCurrentLevel();
        SetFramesForCurrentPhrase();
        SetPositionsForCurrentPhrase();
    }
    
    /// <summary>
    /// Example with 5 pages: -1 becomes 0, and 4 becomes 5, which is at least 5 and so wraps to
    /// index 1, not 0. The lower clamp catches values below -1 passed to setCurrentLevel.
    /// </summary>
    private void SetCurrentLevel() {
        currentLevel ++;
        
        if(currentLevel  < 0) {
            currentLevel = 0;
        }

        if(currentLevel >= bookAllPagesData.Count) {
            currentLevel = 1;
        }
    }

    private void SetFramesForCurrentPhrase() {
        SetPhraseFrames();
        SetPhraseLastFrame();
    }
    
    private void SetPositionsForCurrentPhrase() {
        SetOblooPosition();
        SetStarPosition();
    }

    /// <summary>
    /// Example: "{10-50}" loses its braces, splits on '-', and gives StartFrame 10 and EndFrame 50.
    /// On any failure the properties keep the previous page's values.
    /// </summary>
    public void SetPhraseFrames() {
        try {
            Hashtable data = (Hashtable)bookAllPagesData [currentLevel];
            string frames =  (string)data ["frameRange"];
            string sameValue = ReplaceCurlyBraces(frames);
            string[] sframeRange = ReplaceDashes(sameValue);
        
            StartFrame = ConvertStringToInt(sframeRange [0]);
            EndFrame = ConvertStringToInt(sframeRange[1]);
        } catch (Exception message) {
            Debug.Log(message.ToString());
        }
    }

    /// <summary>
    /// A missing key yields a null string, and int.Parse(null) throws, so the catch sets LastFrame
    /// to EndFrame.
    /// </summary>
    private void SetPhraseLastFrame() {
        try {
            Hashtable data = (Hashtable)bookAllPagesData [currentLevel];
            string sLastFrame = (string)data ["LastFrameNumber"];
            LastFrame = ConvertStringToInt(sLastFrame);
        } catch (Exception message) {
            LastFrame = EndFrame;
            Debug.Log(message.ToString());
        }
    }

    private string ReplaceCurlyBraces(string value) {
        value = value.Replace("{", string.Empty);
        value = value.Replace("}", string.Empty);
        
        return value;
    }
    
    private string[] ReplaceDashes(string value) {
        return value.Split('-');
    }

    private string[] ReplaceCommas(string value) {
        return value.Split(',');
    }

    private string[] ReplaceCross(string value) {
        return value.Split('x');
    }

    /// <summary>
    /// int.Parse uses the current culture; the float parser below pins the invariant culture, so
    /// "1.5" reads the same on every device locale.
    /// </summary>
    private int ConvertStringToInt(string val) {
        return int.Parse(val);
    }

    private float ConvertStringToFloat(string val) {
        return float.Parse(val, System.Globalization.CultureInfo.InvariantCulture); 
    }

    /// <summary>
    /// Example: "{100,200}" gives X 100 and Y 200. A string without a comma throws on index 1, and
    /// the catch leaves the old position.
    /// </summary>
    private void SetOblooPosition() {
        try {
            Hashtable data = (Hashtable)bookAllPagesData [currentLevel];
            string sOblooPos =  (string)data ["startPos"];
            string sSameValue = ReplaceCurlyBraces(sOblooPos);
            string[] sOblooPosition = ReplaceCommas(sSameValue);

            OblooPositionX = ConvertStringToFloat (sOblooPosition [0]);
            OblooPositionY = ConvertStringToFloat (sOblooPosition [1]);
        } catch (Exception message) {
            Debug.Log(message.ToString());
        }
    }
    
    private void SetStarPosition() {
        try {
            Hashtable data = (Hashtable)bookAllPagesData [currentLevel];
            string sStarPos =  (string)data ["endPos"];
            string sSameValue = ReplaceCurlyBraces(sStarPos);
            string[] sStarPosition = ReplaceCommas(sSameValue);
            StarPositionX = ConvertStringToFloat (sStarPosition [0]);
            StarPositionY = ConvertStringToFloat (sStarPosition [1]);
        } catch (Exception message) {
            Debug.Log(message.ToString());
        }
    }
    
    /// <summary>
    /// The stored value must be a boxed Boolean; a missing key unboxes null and throws
    /// NullReferenceException.
    /// </summary>
    public bool GetIsIntroPage() {
        Hashtable data = (Hashtable)bookAllPagesData [currentLevel];
        return (Boolean)data ["isIntroductionPage"];
    }
    
    /// <summary>
    /// Always reads the final page, whatever currentLevel is; an empty page list makes the index -1
    /// and throws.
    /// </summary>
    public int GetLastFrameOfLastPhraseOfSelectedBook() {
        Hashtable data = (Hashtable)bookAllPagesData [bookAllPagesData.Count - 1];
        string lastFrame = (string)data ["LastFrameNumber"];
        return int.Parse(lastFrame);
    }
    
    /// <summary>
    /// Plist channels run 0–255 and Unity colors 0–1, so each is divided by 255: 255, 128, 0 gives
    /// 1, about 0.502, and 0. The setter ignores its value.
    /// </summary>
    public Color UIElementColor{ get{
            Hashtable data = selectedBookData;
            float r =  GetAsFloat(data ["RedColorValue"]) / 255.0f;
            float g =  GetAsFloat(data ["GreenColorValue"]) / 255.0f;
            float b = GetAsFloat(data ["BlueColorValue"]) / 255.0f;
            Color colorValue = new Color (r, g, b);
            return colorValue;
        } private set { }
    }

    public bool GetShouldPlayBGMusic() {
        // Going through ToString lets both a boxed bool and a "true"/"false" string parse; a
        // missing key throws on ToString.
        bool shouldPlayBGMusic = Boolean.Parse(selectedBookData["BackgroundMusicExists"].ToString());

        if (Utils.IsNull (shouldPlayBGMusic)) {
            throw new System.ArgumentNullException();
        }

        return shouldPlayBGMusic;
    }

    public AudioClip GetBackgroundMusicClip() {
        // The resource path is the SB_Constants._CLIPS prefix followed by the plist name.
        AudioClip sound = Resources.Load(SB_Constants._CLIPS + (string)selectedBookData["BackgroundMusic"]) as AudioClip;

        if (Utils.IsNull (sound)) {
            throw new System.ArgumentNullException();
        }

        return sound;
    }
    

    public float GetBackgroundMusicVolume() {
        float vol = GetAsFloat(selectedBookData ["BackgroundMusicVolume"]);

        if (Utils.IsNull (vol)) {
            throw new System.ArgumentNullException();
        }

        return vol;
    }

    public Texture2D GetKnickKnackTexture() {
        Texture2D nickNackTexture = Resources.Load(SB_Constants._NICKNACK + ((string)selectedBookData["KnickKnackTexture"])) as Texture2D;
        if (Utils.IsNull (nickNackTexture)) {
            throw new System.ArgumentNullException();
        }

        return nickNackTexture;
    }
    
    public Texture2D GetSidePatchTexture() {
        Texture2D patchTexture = Resources.Load(SB_Constants._BACKGROUND + ((string)selectedBookData["SidePatchTexture"])) as Texture2D;
        if (Utils.IsNull (patchTexture)) {
            throw new System.ArgumentNullException();
        }
        return patchTexture;
    }
    
    public int GetStartOffsetFrames() {
        int offsetFrame = GetAsInt(selectedBookData["OffsetStartFrames"]);
        if (Utils.IsNull (offsetFrame)) {
            throw new System.ArgumentNullException();
        }
        
        return offsetFrame;
    }
    
    public int GetEndOffsetFrames() {
        int offsetFrame = GetAsInt(selectedBookData["OffsetEndFrames"]);
        if (Utils.IsNull (offsetFrame)) {
            throw new System.ArgumentNullException();
        }
        
        return offsetFrame;
    }
    
    public int GetOblooOffsetX() {
        int offsetFrame = GetAsInt(selectedBookData["OblooOffsetX"]);
        if (Utils.IsNull (offsetFrame)) {
            throw new System.ArgumentNullException();
        }
        
        return offsetFrame;
    }

    public int GetOblooOffsetY() {
        int offsetFrame = GetAsInt(selectedBookData["OblooOffsetY"]);
        if (Utils.IsNull (offsetFrame)) {
            throw new System.ArgumentNullException();
        }
        
        return offsetFrame;
    }

    /// <summary>
    /// A missing "BarOffsetY" already gives 0 through GetAsInt.
    /// </summary>
    public int GetBallOffsetY() {
        int offsetFrame = GetAsInt(selectedBookData["BarOffsetY"]);
        if (Utils.IsNull (offsetFrame)) {
            offsetFrame = 0;
        }
        
        return offsetFrame;
    }

    /// <summary>
    /// Example: "1.5x2" splits on 'x' into Vector3(1.5, 2, 1); z is fixed at 1.
    /// </summary>
    public Vector3 GetOblooScale() {
        string strScale = (string)selectedBookData ["KnickKnackScale"];
        string[] theScale = ReplaceCross(strScale);
        Vector3 scale = new Vector3(ConvertStringToFloat(theScale[0]), ConvertStringToFloat(theScale[1]), 1.0f);

        if (Utils.IsNull (strScale)) {
            throw new System.ArgumentNullException();
        }

        return scale;
    }

    /// <summary>
    /// null gives 0. Int32, Int64, Single and Double are unboxed and widened or narrowed to float
    /// (boxed Int64 7 gives 7f). Any other boxed type reaches the final unboxing cast and throws
    /// InvalidCastException.
    /// </summary>
    public float GetAsFloat(System.Object theObject)
    {
        if (theObject == null)
            return 0f;
        if (theObject.GetType() == typeof(Int32))
            return (Int32)theObject * 1f;
        if (theObject.GetType() == typeof(Int64))
            return (Int64)theObject * 1f;
        if (theObject.GetType() == typeof(Single))
            return (Single)theObject;
        if (theObject.GetType() == typeof(Double))
            return (float)((Double)theObject);
        return (float)theObject;
    }
   
    /// <summary>
    /// Floating values truncate toward zero (2.9 gives 2, -2.9 gives -2). Int64 values beyond int
    /// range wrap in the default unchecked context.
    /// </summary>
    public int GetAsInt(System.Object theObject)
    {
        if (theObject == null)
            return 0;
        if (theObject.GetType() == typeof(Int32))
            return (Int32)theObject;
        if (theObject.GetType() == typeof(Int64))
            return (int)(Int64)theObject;
        if (theObject.GetType() == typeof(Single))
            return (int)(Single)theObject;
        if (theObject.GetType() == typeof(Double))
            return (int)((Double)theObject);
        return (int)theObject;
    }
}
