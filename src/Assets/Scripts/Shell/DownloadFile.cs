// One downloaded game bundle (LoadLocalGame's "<game>Scene.unity3d" / "<game>Resources.unity3d") loaded from Application.persistentDataPath;
// raises loadFromStorageComplete, or loadFromStorageFailed when the file is missing or is no bundle.
using System.IO;
using UnityEngine;

public class DownloadFile : MonoBehaviour
{
	public delegate void OnLoadFromStorageComplete(DownloadFile _downloadFile);
	public delegate void OnLoadFromStorageFailed(DownloadFile _downloadFile);

	public static event OnLoadFromStorageComplete loadFromStorageComplete;
	public static event OnLoadFromStorageFailed loadFromStorageFailed;

	public string fileName;
	public AssetBundle assetBundle;

	public void loadFileFromLocalStorage(string _fileName)
	{
		fileName = _fileName;
		string path = Application.persistentDataPath + "/" + _fileName;

		if (File.Exists(path))
		{
			assetBundle = AssetBundle.CreateFromFile(path);
		}

		if (assetBundle != null)
		{
			if (loadFromStorageComplete != null)
			{
				loadFromStorageComplete(this);
			}
		}
		else if (loadFromStorageFailed != null)
		{
			loadFromStorageFailed(this);
		}
	}
}
