/*
 * Prepares and starts the scene for the game selected in AGGameState.currentGameIndex. Start
 * resolves the scene name through gameSceneToLoad. When the chosen game is unpurchased, not
 * downloaded, unavailable at the current Circus World level or has no scene, gameSceneToLoad skips
 * ahead to another game and writes the new index back. Start then copies an intro video when the
 * game needs one, unloads the previous game and, when the game has a bundle file, loads it through
 * LoadLocalGame and waits for its events. Update polls each frame and either loads the scene once
 * the video, the bundle and the scene stream are all ready, or deletes the game and moves on when
 * the scene cannot be loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class LoadingScreens : MonoBehaviour
{
    /// <summary>
    /// Resolved once in Start; null means no usable game was found within the attempt limit.
    /// </summary>
    private string sceneToLoad;
    /// <summary>
    /// Counts the unusable games gameSceneToLoad has met during the search; nothing in this class
    /// resets it, so the limit covers the whole search.
    /// </summary>
    private int gamesTried;
    public GameObject loadingScreen;
    public GameObject topBar;
    /// <summary>
    /// Must be assigned before gameSceneToLoad runs, because the Circus World preschool cases query
    /// it; Start assigns it first.
    /// </summary>
    private CW_ProgressionManager cwProgressionManager;

    /// <summary>
    /// True once the needed intro video exists in persistent storage, or at once when the game
    /// needs none.
    /// </summary>
    private bool copyingCompleted;

    // Dictionary of loading screen names
    private Dictionary<AGGameIndex, string> loadingScreensDictionary;

    /// <summary>
    /// Starts true, but Start sets it false before any Update runs; it becomes true again when the
    /// bundle finishes loading or when there is no bundle file.
    /// </summary>
    private bool isGameLoaded = true;

    /// <summary>
    /// Creates Dictionary for loading screens. Key is AGGameIndex enum and value is the loading screen name
    /// </summary>
    private void createLoadingScreensDictionary()
    {
        // Add throws on a repeated key, so each AGGameIndex may appear only once; values may
        // repeat, as consonant_sounds, recognizing_upper_and_lowercase and stack_sorting do.
        loadingScreensDictionary = new Dictionary<AGGameIndex, string>();

        //Beeworld
        loadingScreensDictionary.Add(AGGameIndex.k_BeeWorld_Picnic, "multi_step_object_based_math");
        loadingScreensDictionary.Add(AGGameIndex.k_Beeworld_CoutingUpDown, "counting_up_and_down");
        loadingScreensDictionary.Add(AGGameIndex.k_Beeworld_NumberSequence, "number_sequence");
        loadingScreensDictionary.Add(AGGameIndex.k_BeeWorld_ObjectBaseDivision, "object_based_division");
        loadingScreensDictionary.Add(AGGameIndex.k_Beeworld_NumberTracing, "number_tracing");

        //ShapeWorld
        loadingScreensDictionary.Add(AGGameIndex.k_ShapeWorld_DrawingShapes, "coloring");
        loadingScreensDictionary.Add(AGGameIndex.k_ShapeWorld_SenseOfBalance, "sense_of_balance");
        loadingScreensDictionary.Add(AGGameIndex.k_ShapeWorld_SenseOfSpace, "sense_of_space");
        loadingScreensDictionary.Add(AGGameIndex.k_ShapeWorld_ShapeBuilding, "shape_building");
        loadingScreensDictionary.Add(AGGameIndex.k_ShapeWorld_Stickers, "sticker_customization");

        loadingScreensDictionary.Add(AGGameIndex.k_Icky_BathTime, "icky_bath_time");
        loadingScreensDictionary.Add(AGGameIndex.k_Icky_BrushTime, "icky_brush_time");
        loadingScreensDictionary.Add(AGGameIndex.k_IckyWorld_DressUp, "icky_dressup");

        //FishWorld
        loadingScreensDictionary.Add(AGGameIndex.k_FishWorld_HideNSeek, "recognizing_numerals");
        loadingScreensDictionary.Add(AGGameIndex.k_FishWorld_CountingUpto10, "counting_upto_10");
        loadingScreensDictionary.Add(AGGameIndex.k_FishWorld_SenseofQuantity, "sense_of_quantity");
        loadingScreensDictionary.Add(AGGameIndex.k_FishWorld_WhaleGame, "object_based_math");

        //PlayPen
        loadingScreensDictionary.Add(AGGameIndex.k_ShapePond, "2d_shapes");
        loadingScreensDictionary.Add(AGGameIndex.k_NamingFruits, "food");
        loadingScreensDictionary.Add(AGGameIndex.k_PlayPen, "playpen");
        loadingScreensDictionary.Add(AGGameIndex.k_JungleWorld_HideNSeek, "visual_scanning");
        loadingScreensDictionary.Add(AGGameIndex.k_ShapeSortBySize, "size_comparison");
        loadingScreensDictionary.Add(AGGameIndex.k_MemoryAnimal, "memory_animals");
        loadingScreensDictionary.Add(AGGameIndex.k_MemoryPeacock, "memory_alphabets");
        loadingScreensDictionary.Add(AGGameIndex.k_JungleWorld_MatchingQuantities, "memory_numbers");
        loadingScreensDictionary.Add(AGGameIndex.k_2DShapesColors, "colors");
        loadingScreensDictionary.Add(AGGameIndex.k_JungleWorld_SlingKing, "slingking");

        //CircusWorld
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_FindTheAlphabet_K1, "consonant_sounds");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_ABCHidenSeek, "abc_hide_and_seek");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_ShootingGallery, "recognizing_upper_and_lowercase");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_ReadingFromLeftToRight, "abc_singalong");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_StackSortingI, "stack_sorting");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_FindTheAlphabet, "consonant_sounds");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_TracingLines, "tracing_lines");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_TracingLowerCase, "tracing_lowercase");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_TracingUpperCase, "tracing_uppercase");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_SoundingOutWords, "sounding_out_words");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_PuzzleSpelling, "sense_of_spelling");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_ShootingGallery_K1, "recognizing_upper_and_lowercase");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_StackSortingII, "stack_sorting");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_StartingSoundDerby, "initial_consonant_counds");
        loadingScreensDictionary.Add(AGGameIndex.k_CircusWorld_WhatElseStartsWith, "word_starting_sounds");
    }

    private void OnDisable()
    {
        // Unsubscribing stops the static LoadLocalGame events from calling into this component
        // once it is disabled.
        LoadLocalGame.loadLocalComplete -= OnLoadGameComplete;
        LoadLocalGame.loadLocalFailed -= OnLoadGameFailed;
    }

    // Use this for initialization
    IEnumerator Start()
    {
		AGUtility.setOrientationLandscape();

        setupUI();
        cwProgressionManager = CW_ProgressionManager.SharedInstance;
        isGameLoaded = false;

        createLoadingScreensDictionary();

        // May change AGGameState.currentGameIndex when it skips to another game, so the later
        // calls below use the replacement game's index.
        sceneToLoad = gameSceneToLoad((AGGameIndex)AGGameState.currentGameIndex);

        copyingCompleted = false;
        // Only k_CircusWorld_ReadingFromLeftToRight uses the STORY_TO_PLAY file; every other game
        // passes IckyBrushGame.mp4, which CopyIntroVideo copies only for k_Icky_BrushTime.
        CopyIntroVideo((AGGameIndex)AGGameState.currentGameIndex == AGGameIndex.k_CircusWorld_ReadingFromLeftToRight ? SAS_Constants.STORY_TO_PLAY : "IckyBrushGame.mp4");
        LoadLocalGame.UnLoadCurrentGame();
        // Waiting here lets unused assets be released before the next bundle is loaded.
        yield return Resources.UnloadUnusedAssets();

        string fileName = DownloadUtility.getFileNameForGame((AGGameIndex)AGGameState.currentGameIndex);

        // A null or empty file name means the game has no bundle to load, so it counts as loaded
        // at once.
        if (fileName != null && !fileName.Equals(string.Empty))
        {
            LoadLocalGame.LoadLocalGameForIndex((AGGameIndex)AGGameState.currentGameIndex);
            LoadLocalGame.loadLocalComplete += OnLoadGameComplete;
            LoadLocalGame.loadLocalFailed += OnLoadGameFailed;
        }
        else
        {
            isGameLoaded = true;
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // All five conditions must hold on the same frame; updateCurrentChild runs just before the
        // scene switch.
        if (copyingCompleted && isGameLoaded && sceneToLoad != null && 				Application.CanStreamedLevelBeLoaded(sceneToLoad) &&
            Application.GetStreamProgressForLevel(sceneToLoad) == 1.0f)
        {
            AGGameState.updateCurrentChild();
            Application.LoadLevel(sceneToLoad);
        }
        else if (isGameLoaded)
        {
            //Something went wrong when load the game maybe game failed to download for some reason. Delete the game
            //And try to load the next game from playpen
            if (sceneToLoad == null || !Application.CanStreamedLevelBeLoaded(sceneToLoad))
            {
                // Reached only when the game counts as loaded but no scene was found or the scene
                // cannot be loaded; while the scene is still streaming or the video is still
                // copying, this branch does nothing and Update waits.
                AGGameState.updateCurrentChild();
                Debug.Log("Something wrong with the game scene delete bundle and load next game");
                // The bundle for the current index is deleted before control passes to
                // loadNextGameInLoop.
                DownloadUtility.DeleteGameForIndex((AGGameIndex)AGGameState.currentGameIndex);
                AGGameState.loadNextGameInLoop((AGGameIndex)AGGameState.currentGameIndex);
            }
        }
    }

    /// <summary>
    /// If the game is not purchased or if the game bundle is not downlaoded
    /// this function is used to find the next game index and returns scene name
    /// of the game to load
    /// </summary>
    /// <param name="_gameIndex">Enumerator for game index</param>
    /// <returns>Name of scene to load</returns>
    private string loadNextGame(AGGameIndex _gameIndex)
    {
        // Steps the index forward at least once and keeps going past activity games; reaching 41
        // wraps to k_NamingFruits and stops without the isActivityGame check. E.g. from index 40,
        // one step gives 41, so the result is k_NamingFruits.
        do
        {
            _gameIndex += 1;

            if ((int)_gameIndex >= 41)
            {
                _gameIndex = AGGameIndex.k_NamingFruits;
                break;
            }
        }
        while (AGGameState.isActivityGame(_gameIndex));

        // The chosen index is written back so Start, Update and the load events all refer to the
        // replacement game.
        AGGameState.currentGameIndex = (int)_gameIndex;

        // This forms a mutual recursion with gameSceneToLoad: if the new game is also unusable,
        // that call skips ahead again.
        return gameSceneToLoad(_gameIndex);
    }

    /// <summary>
    /// Game scene name to load for particular game index
    /// </summary>
    /// <param name="_gameIndex">Enumerator for game index</param>
    /// <returns>Name of scene to load</returns>
    private string gameSceneToLoad(AGGameIndex _gameIndex)
    {
        // Returned only when a case leaves it unchanged.
        string retValue = "NamingFruits";

        if ((!AGGameState.isGamePurchased(_gameIndex))
            || (!DownloadUtility.isGameDownloaded(_gameIndex)))
        {
            // Each unusable game raises gamesTried, and once it passes 41, null is returned
            // instead of searching further, which ends the recursion with loadNextGame. E.g. with
            // gamesTried at 41, the increment gives 42, which is greater than 41, so null is
            // returned.
            return ++gamesTried > 41 ? null : loadNextGame(_gameIndex);
        }

        switch (_gameIndex)
        {
            // k_NamingFruits and k_2DShapesColors share the NamingFruits scene.
            case AGGameIndex.k_NamingFruits:
                retValue = "NamingFruits";
                break;
            case AGGameIndex.k_2DShapesColors:
                retValue = "NamingFruits";
                break;

            case AGGameIndex.k_ShapePond:
                retValue = "JWPondGame";
                break;
            case AGGameIndex.k_ShapePond_Home:
                retValue = "PondShapes_Home";
                break;

            case AGGameIndex.k_MemoryAnimal:
                retValue = "JW_MemoryAnimals";
                break;
            case AGGameIndex.k_JungleWorld_MatchingQuantities:
                retValue = "JWMatchingQuantities";
                break;
            case AGGameIndex.k_MemoryPeacock:
                retValue = "JWMemoryPeacock";
                break;
            case AGGameIndex.k_ShapeSortBySize:
                retValue = "JW_ShapeSortingBySize";
                break;
            case AGGameIndex.k_JungleWorld_HideNSeek:
                retValue = "JW_HideNSeek";
                break;
            case AGGameIndex.k_JungleWorld_SlingKing:
                retValue = "JWSK_SlingKing";
                break;

            case AGGameIndex.k_FishWorld_CountingUpto10:
                retValue = "FW_CountingUpto10";
                break;
            case AGGameIndex.k_FishWorld_HideNSeek:
                retValue = "FishWorld_HideNSeek";
                break;
            case AGGameIndex.k_FishWorld_WhaleGame:
                retValue = "FW_ObjectBasedMaths";
                break;

            case AGGameIndex.k_ShapeWorld_ShapeBuilding:
                retValue = "SHW_Scene";
                break;
            case AGGameIndex.k_ShapeWorld_DrawingShapes:
                retValue = "SHW_DrawingShapes";
                break;
            case AGGameIndex.k_ShapeWorld_Stickers:
                retValue = "SHW_CustomisingByStickers";
                break;
            case AGGameIndex.k_ShapeWorld_SenseOfBalance:
                retValue = "SOB_Scene";
                break;
            case AGGameIndex.k_ShapeWorld_SenseOfSpace:
                retValue = "SOA_Scene";
                break;

            case AGGameIndex.k_Beeworld_NumberSequence:
                retValue = "BW_NumberSequence";
                break;
            case AGGameIndex.k_Beeworld_CoutingUpDown:
                retValue = "BW_NumberLineArithmetic";
                break;

            case AGGameIndex.k_IckyWorld_DressUp:
                retValue = "ICC_Scene";
                break;

            case AGGameIndex.k_Icky_BathTime:
                retValue = "IckyBathtime";
                break;
            case AGGameIndex.k_Icky_BrushTime:
                retValue = "IckyBrushTime";
                break;

            case AGGameIndex.k_CircusWorld_TracingLines:
                retValue = "CWTracingLines";
                break;
            case AGGameIndex.k_CircusWorld_TracingUpperCase:
                // For these Circus World preschool games, a game not available at the current
                // level is skipped in favour of the next index.
                if (!cwProgressionManager.IsPreSchoolGameAvaiableOnCurrentLevel((int)_gameIndex))
                {
                    return loadNextGame(_gameIndex);
                }
                else
                {
                    retValue = "CWTracingABC";
                }
                break;
            case AGGameIndex.k_CircusWorld_ABCHidenSeek:
                if (!cwProgressionManager.IsPreSchoolGameAvaiableOnCurrentLevel((int)_gameIndex))
                {
                    return loadNextGame(_gameIndex);
                }
                else
                {
                    retValue = "CW_HideAndSeek";
                }
                break;
            case AGGameIndex.k_CircusWorld_ShootingGallery:
                if (!cwProgressionManager.IsPreSchoolGameAvaiableOnCurrentLevel((int)_gameIndex))
                {
                    return loadNextGame(_gameIndex);
                }
                else
                {
                    retValue = "CW_ShootingGallery";
                }
                break;
            case AGGameIndex.k_CircusWorld_StackSortingI:
                if (!cwProgressionManager.IsPreSchoolGameAvaiableOnCurrentLevel((int)_gameIndex))
                {
                    return loadNextGame(_gameIndex);
                }
                else
                {
                    retValue = "CW_StackSorting";
                }
                break;

            case AGGameIndex.k_CircusWorld_FindTheAlphabet:
                if (!cwProgressionManager.IsPreSchoolGameAvaiableOnCurrentLevel((int)_gameIndex))
                {
                    return loadNextGame(_gameIndex);
                }
                else
                {
                    retValue = "CW_FindAlphabetGame";
                }
                break;

            // These variants map to the same scenes as their preschool counterparts, e.g.
            // k_CircusWorld_StackSortingII also uses CW_StackSorting, but without the level check.
            case AGGameIndex.k_CircusWorld_StackSortingII:
                retValue = "CW_StackSorting";
                break;

            case AGGameIndex.k_CircusWorld_ShootingGallery_K1:
                retValue = "CW_ShootingGallery";
                break;
            case AGGameIndex.k_CircusWorld_FindTheAlphabet_K1:
                retValue = "CW_FindAlphabetGame";
                break;
            case AGGameIndex.k_CircusWorld_TracingLowerCase:
                retValue = "CWTracingLowerCase";
                break;
            case AGGameIndex.k_CircusWorld_StartingSoundDerby:
                retValue = "CW_BumperCar";
                break;
            case AGGameIndex.k_CircusWorld_SoundingOutWords:
                retValue = "CW_WordSoundBlending";
                break;
            case AGGameIndex.k_CircusWorld_WhatElseStartsWith:
                retValue = "WhatElseStartWith";
                break;
            case AGGameIndex.k_CircusWorld_PuzzleSpelling:
                retValue = "CW_PuzzleSpelling";
                break;
            case AGGameIndex.k_CircusWorld_ReadingFromLeftToRight:
                retValue = "CW_SingAlongSong";
                break;

            case AGGameIndex.k_BeeWorld_Picnic:
                retValue = "BW_Picnic";
                break;
            case AGGameIndex.k_Beeworld_NumberTracing:
                retValue = "BW_NumberTracing";
                break;

            case AGGameIndex.k_BeeWorld_ObjectBaseDivision:
                retValue = "PD_Scene";
                break;
            case AGGameIndex.k_PlayPen:
                retValue = "JW_PlayPen";
                break;
            case AGGameIndex.k_FishWorld_SenseofQuantity:
                retValue = "FW_SOQ";
                break;
            default:
                // Indices with no scene read the stored currentGameIndex rather than _gameIndex:
                // at 41 or above it is reset to 0 and resolved again, otherwise the search moves
                // on to the next index.
                if (AGGameState.currentGameIndex >= 41)
                {
                    AGGameState.currentGameIndex = 0;
                    retValue = gameSceneToLoad((AGGameIndex)AGGameState.currentGameIndex);
                }
                else
                {
                    retValue = loadNextGame(_gameIndex);
                }
                break;
        }

        return retValue;
    }

    private void OnLoadGameComplete(AGGameIndex _gameIndex)
    {
        // Only the event for the currently selected game counts; events for other indices are
        // ignored.
        if ((int)_gameIndex == AGGameState.currentGameIndex)
        {
            Debug.Log("Load Local complete");
            isGameLoaded = true;
        }
    }

    private void OnLoadGameFailed(AGGameIndex _gameIndex)
    {
        if ((int)_gameIndex == AGGameState.currentGameIndex)
        {
            Debug.Log("Something went wrong with the local bundle, might have to try downloading the game again");
            // Deletes the local bundle and moves on to the next game instead of setting
            // isGameLoaded.
            DownloadUtility.DeleteGameForIndex(_gameIndex);
            AGGameState.loadNextGameInLoop(_gameIndex);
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
        // Only k_Icky_BrushTime and k_CircusWorld_ReadingFromLeftToRight need a video copied; for
        // any other game, or when the file already exists, copying counts as done immediately.
        if ((AGGameIndex)AGGameState.currentGameIndex == AGGameIndex.k_Icky_BrushTime || (AGGameIndex)AGGameState.currentGameIndex == AGGameIndex.k_CircusWorld_ReadingFromLeftToRight)
        {
            string fileToRead = fileName;

            if (!DownloadUtility.doesFileExist(fileToRead))
            {
                StartCoroutine(WriteIntroVideo(fileToRead));
            }
            else
            {
                copyingCompleted = true;
            }
        }
        else
        {
            copyingCompleted = true;
        }
    }


    /// <summary>
    /// Writes intro video to Application.persistentDataPath which can be used to play from the game code
    /// </summary>
    /// <param name="fileName">File name.</param>
    IEnumerator WriteIntroVideo(string fileName)
    {

        string filePath = Path.Combine(Application.streamingAssetsPath, fileName);

        // A streaming assets path containing :// is a URL, as on Android, so it is read through
        // WWW; otherwise File reads it directly.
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

        // Only one file is copied here, so finishing this write completes copying.
        copyingCompleted = true;
    }

    void SaveBytesAsFile(  string _path, byte[] _data)
    { 
        File.WriteAllBytes(_path, _data); 
    }
}
