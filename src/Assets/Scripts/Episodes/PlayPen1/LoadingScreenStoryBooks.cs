/*
 * Shows a storybook-specific loading image, copies two intro videos from the streaming assets
 * folder into persistent storage, then opens AGMediaPlayerScene. Start picks the texture, starts
 * the copy chain and unloads the current game. The copy chain walks videoNames one name at a time
 * through CopyIntroVideo and WriteIntroVideo, which share counter as their position. Update polls
 * every frame and switches scenes only when copyingCompleted and isBookReady are both true and the
 * media player scene has fully streamed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class LoadingScreenStoryBooks : MonoBehaviour
{

    public GameObject loadingScreen;
    public GameObject topBar;

    /// <summary>
    /// Set true only after the last entry of videoNames has been found or written, and Update will
    /// not leave the scene before that.
    /// </summary>
    private bool copyingCompleted;
    /// <summary>
    /// Index into videoNames of the video being checked or copied; starts at 0 and is raised once
    /// per video by whichever of CopyIntroVideo or WriteIntroVideo handled it.
    /// </summary>
    private int counter;
    private Dictionary<AGBookIndex, string> loadingScreensDictionary;
    private bool isBookReady = false;

    //Intro videos to copy from Streaming Assets Path.
    string[] videoNames = { "intro_storybooks.mp4", "itsy_bitsy_spider.mp4" };


    /// <summary>
    /// Creates Dictionary for loading screens. Key is Storybook enum and value is the loading screen name
    /// </summary>
    private void createLoadingScreensDictionary()
    {
        // Add throws on a repeated key, so each AGBookIndex may appear only once in this table.
        loadingScreensDictionary = new Dictionary<AGBookIndex, string>();

        loadingScreensDictionary.Add(AGBookIndex.k_Book_ItsyBitsySpider, "itsy_bitsy_spider");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_IckysLamb, "icky_had_a_lamb");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_TwoBirds, "two_birds");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_Caterpillar, "caterpillar");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_FiveMonkeys, "little_monkeys");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_FarmerInTheDell, "farmer_in_the_dell");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_TheStars, "stars");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_FiveLittleDucks, "little_ducks");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_BedTime, "bedtime");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_Lambkins, "lambkins");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_LittleMissMaya, "little_miss_maya");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_RockAByBaby, "rock_a_bye_baby");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_EarlyToBed, "early_to_bed");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_TwinkleTwinkleLittleStar, "twinkle_twinkle");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_MarryMarryQuiteContrary, "mary_mary");

        loadingScreensDictionary.Add(AGBookIndex.k_Book_LittleBoPeep, "little_bo_peep");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_LittleBoyBlue, "little_boy_blue");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_WhoFlewTheRocket, "who_flew_the_rocket");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_ABCHideNSeek, "abc_hide_n_seek");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_IamAKing, "i_am_a_king");

        loadingScreensDictionary.Add(AGBookIndex.k_Book_RubADubDub, "rub_a_dub_dub");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_GregoryGriggs, "gregory_griggs");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_BowWowGoesTheDog, "bow_wow_goes_the_dog");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_PairOfPears, "pair_or_Pears");
        loadingScreensDictionary.Add(AGBookIndex.k_Book_ThisLittlePiggy, "this_little_piggy");
    }


    // Use this for initialization
    IEnumerator Start()
    {
        createLoadingScreensDictionary();

        // Fallback used when the current book has no entry in the dictionary.
        string loadingScreenName = "itsy_bitsy_spider";

        if (loadingScreensDictionary.ContainsKey(AGGameState.currentBookIndex))
        {
            loadingScreenName = loadingScreensDictionary[AGGameState.currentBookIndex];
        }
        // Loads from the Resources/LoadingScreensBooks folder; the as cast yields null if the
        // asset is missing or is not a Texture2D.
        loadingScreen.renderer.material.mainTexture = Resources.Load("LoadingScreensBooks/" + loadingScreenName) as Texture2D;
        setupUI();

        copyingCompleted = false;
        // Starts the copy chain at counter 0. E.g. if intro_storybooks.mp4 exists and
        // itsy_bitsy_spider.mp4 does not, counter goes from 0 to 1 here, the coroutine writes the
        // second file, raises counter to 2 and sets copyingCompleted.
        CopyIntroVideo(videoNames[counter]);

        LoadLocalGame.UnLoadCurrentGame();
        // Waiting on the unload operation keeps isBookReady false until the old game's unused
        // assets are released.
        yield return Resources.UnloadUnusedAssets();
        isBookReady = true;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // GetStreamProgressForLevel returns 1 once the scene's data is fully available, and all
        // three conditions must hold on the same frame before LoadLevel runs.
        if (copyingCompleted && isBookReady && Application.GetStreamProgressForLevel("AGMediaPlayerScene") == 1)
        {
            Application.LoadLevel("AGMediaPlayerScene");
        }
    }

    void setupUI()
    {
        // The bar's y position is 323 minus the device height offset, e.g. an offset of 20 gives y
        // 303; z stays at -100.
        float offset = 323;
        offset -= AGUtility.DeviceHeightOffset();
        topBar.transform.position = new Vector3(0f, offset, -100.0f);
    }


    void CopyIntroVideo(string fileName)
    {
        string fileToRead = fileName;

        // Missing files are copied by a coroutine that resumes the chain itself when done;
        // existing files are skipped synchronously.
        if (!DownloadUtility.doesFileExist(fileToRead))
        {
            StartCoroutine(WriteIntroVideo(fileToRead));
        }
        else
        {
            // Skipping recurses straight to the next name, so when every file is present the whole
            // chain finishes inside the first call from Start.
            counter++;

            if (counter < videoNames.Length)
            {
                CopyIntroVideo(videoNames[counter]);
            }
            else
            {
                copyingCompleted = true;
            }
        }
    }

    /// <summary>
    /// Writes intro video to Application.persistentDataPath which can be used to play from the game code
    /// </summary>
    /// <param name="fileName">File name.</param>
    IEnumerator WriteIntroVideo(string fileName)
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, fileName);

        // A streaming assets path containing :// is a URL, as on Android where the folder sits
        // inside the package, so it is read through WWW; otherwise File can read it directly.
        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            SaveBytesAsFile(Application.persistentDataPath + "/" + fileName , www.bytes);
        }
        else
        {
    		SaveBytesAsFile(Application.persistentDataPath + "/" + fileName, File.ReadAllBytes(filePath)); 
        }

        counter++;

        if (counter < videoNames.Length)
        {
            CopyIntroVideo(videoNames[counter]);
        }
        else
        {
            copyingCompleted = true;
        }
    }

    void SaveBytesAsFile(  string _path, byte[] _data)
    { 
        File.WriteAllBytes(  _path, _data ); 
    }
}
