// The app's own download bookkeeping: which games and books are built into the app (Resources / StreamingAssets, nothing to download)
// and which are fetched from the download server into Application.persistentDataPath (videos, storybook videos).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DownloadUtility
{
	// Local test server instead of the live one (LocalAndLiveDownload toggles it).
	public static bool downloadLocal = false;

	// Games fetched from the server, by their file name (without extension); every other game is built in.
	static Dictionary<AGGameIndex, string> downloadGameFiles = new Dictionary<AGGameIndex, string>()
	{
		{ AGGameIndex.k_Video_SingAlongSong, "Video_SingAlongSong" },
		{ AGGameIndex.k_Video_BestFriend, "Video_BestFriend" },
		{ AGGameIndex.k_Video_Collaboration, "Video_Collaboration" },
		{ AGGameIndex.k_Video_Intro, "Video_Intro" },
	};

	// Storybook videos; the first book ships in StreamingAssets (LoadingScreenStoryBooks copies it), the others are fetched.
	static Dictionary<AGBookIndex, string> bookVideoFiles = new Dictionary<AGBookIndex, string>()
	{
		{ AGBookIndex.k_Book_ItsyBitsySpider, "itsy_bitsy_spider" },
		{ AGBookIndex.k_Book_IckysLamb, "icky_had_a_lamb" },
		{ AGBookIndex.k_Book_IamAKing, "i_am_a_king" },
		{ AGBookIndex.k_Book_RubADubDub, "rub_a_dub_dub" },
		{ AGBookIndex.k_Book_GregoryGriggs, "gregory_griggs" },
		{ AGBookIndex.k_Book_ABCHideNSeek, "abc_hide_n_seek" },
		{ AGBookIndex.k_Book_ThisLittlePiggy, "this_little_piggy" },
		{ AGBookIndex.k_Book_PairOfPears, "pair_or_Pears" },
		{ AGBookIndex.k_Book_WhoFlewTheRocket, "who_flew_the_rocket" },
		{ AGBookIndex.k_Book_LittleBoyBlue, "little_boy_blue" },
		{ AGBookIndex.k_Book_MarryMarryQuiteContrary, "mary_mary" },
		{ AGBookIndex.k_Book_LittleBoPeep, "little_bo_peep" },
		{ AGBookIndex.k_Book_BowWowGoesTheDog, "bow_wow_goes_the_dog" },
		{ AGBookIndex.k_Book_RockAByBaby, "rock_a_bye_baby" },
		{ AGBookIndex.k_Book_BedTime, "bedtime" },
		{ AGBookIndex.k_Book_FiveMonkeys, "little_monkeys" },
		{ AGBookIndex.k_Book_FiveLittleDucks, "little_ducks" },
		{ AGBookIndex.k_Book_LittleMissMaya, "little_miss_maya" },
		{ AGBookIndex.k_Book_EarlyToBed, "early_to_bed" },
		{ AGBookIndex.k_Book_Lambkins, "lambkins" },
		{ AGBookIndex.k_Book_FarmerInTheDell, "farmer_in_the_dell" },
		{ AGBookIndex.k_Book_Caterpillar, "caterpillar" },
		{ AGBookIndex.k_Book_TwoBirds, "two_birds" },
		{ AGBookIndex.k_Book_TwinkleTwinkleLittleStar, "twinkle_twinkle" },
		{ AGBookIndex.k_Book_TheStars, "stars" },
	};

	static AGBookIndex builtInBook = AGBookIndex.k_Book_ItsyBitsySpider;

	// File name of a downloaded game; "" for a game built into Resources.
	public static string getFileNameForGame(AGGameIndex _gameIndex)
	{
		if (downloadGameFiles.ContainsKey(_gameIndex))
		{
			return downloadGameFiles[_gameIndex];
		}
		return string.Empty;
	}

	public static string getVideoFileNameForBook(AGBookIndex _bookIndex)
	{
		return bookVideoFiles[_bookIndex] + ".mp4";
	}

	public static bool isGameDownloadAble(AGGameIndex _gameIndex)
	{
		return !getFileNameForGame(_gameIndex).Equals(string.Empty);
	}

	public static bool isBookDownloadAble(AGBookIndex _bookIndex)
	{
		return _bookIndex != builtInBook;
	}

	public static bool isGameDownloaded(AGGameIndex _gameIndex)
	{
		if (!isGameDownloadAble(_gameIndex))
		{
			return true;
		}
		return doesFileExist(getFileNameForGame(_gameIndex) + ".mp4");
	}

	public static bool isBookDownloaded(AGBookIndex _bookIndex)
	{
		if (!isBookDownloadAble(_bookIndex))
		{
			return true;
		}
		return doesFileExist(getVideoFileNameForBook(_bookIndex));
	}

	public static void DeleteGameForIndex(AGGameIndex _gameIndex)
	{
		if (isGameDownloadAble(_gameIndex))
		{
			DeleteFile(getFileNameForGame(_gameIndex) + ".mp4");
		}
	}

	public static void DeleteBookForIndex(AGBookIndex _bookIndex)
	{
		if (isBookDownloadAble(_bookIndex))
		{
			DeleteFile(getVideoFileNameForBook(_bookIndex));
		}
	}

	// Is the file in Application.persistentDataPath?
	public static bool doesFileExist(string _fileName)
	{
		return File.Exists(Application.persistentDataPath + "/" + _fileName);
	}

	static void DeleteFile(string _fileName)
	{
		if (doesFileExist(_fileName))
		{
			File.Delete(Application.persistentDataPath + "/" + _fileName);
			Debug.Log("DownloadUtility: deleted " + _fileName);
		}
	}
}
