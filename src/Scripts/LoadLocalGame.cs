/*
 * Loads a game's scene bundle and resource bundle from local storage and serves assets from them.
 * LoadLocalGameForIndex unloads any previous loader, creates a persistent object with two
 * DownloadFile components and subscribes to the static DownloadFile events; Unity's Start then
 * begins both loads. One loader at a time is held in CurrentLoadedGame. loadLocalComplete fires
 * once both files succeed, and loadLocalFailed fires on the first failure.
 */
using UnityEngine;

public class LoadLocalGame : MonoBehaviour 
{
	public static LoadLocalGame CurrentLoadedGame= null;
	public delegate void OnLoadGameComplete(AGGameIndex _gameIndex);
	public delegate void OnLoadGameFailed(AGGameIndex _gameIndex);
	
	public static event OnLoadGameComplete loadLocalComplete;
	public static event OnLoadGameFailed loadLocalFailed;
	
	DownloadFile sceneLoadFile;
	DownloadFile resourceLoadFile;
	public AGGameIndex gameIndex;
	string sceneFileName;
	string resourceFileName;
	
	
	bool sceneLoaded=false;
	bool resourcesLoaded=false;
	
	//------Static Functions--------//
	public static void UnLoadCurrentGame()
	{
		if(CurrentLoadedGame!=null)
		{
			
			// Unload(true) also destroys the objects already loaded from each bundle.
			if(CurrentLoadedGame.sceneLoadFile.assetBundle!=null)
			{
				CurrentLoadedGame.sceneLoadFile.assetBundle.Unload(true);
						
			}
			if(CurrentLoadedGame.resourceLoadFile.assetBundle!=null)
			{
				CurrentLoadedGame.resourceLoadFile.assetBundle.Unload(true);
			}
			
			Object.Destroy(CurrentLoadedGame.gameObject);
			CurrentLoadedGame=null;
		}
		
	}
	
	public static void LoadLocalGameForIndex(AGGameIndex _gameIndex)
	{
		//	First Unload Previous Game
		UnLoadCurrentGame();
		
		string fileName =  DownloadUtility.getFileNameForGame(_gameIndex);
		
		GameObject goLocalLoader = new GameObject("LocalLoader-"+fileName);
		LoadLocalGame localLoader=null;
		
		localLoader =  goLocalLoader.AddComponent<LoadLocalGame>();
		localLoader.resourceLoadFile  = goLocalLoader.AddComponent<DownloadFile>();
		localLoader.sceneLoadFile  = goLocalLoader.AddComponent<DownloadFile>();
		
		
		// A game file name "X" gives "XScene.unity3d" and "XResources.unity3d".
		localLoader.sceneFileName = string.Format("{0}Scene.unity3d",fileName);
		localLoader.resourceFileName = string.Format("{0}Resources.unity3d",fileName);
		localLoader.gameIndex = _gameIndex;
		
		// The DownloadFile events are static, so this loader hears every DownloadFile; the
		// handlers compare the sender with its own two components.
		DownloadFile.loadFromStorageComplete += localLoader.OnLoadFromStorageComplete;
		DownloadFile.loadFromStorageFailed += localLoader.OnLoadFromStorageFailed;
		DontDestroyOnLoad(localLoader);
		CurrentLoadedGame = localLoader;
	}
	
	/// <summary>
	/// An empty bundle name means the game loads from Resources by full path. Otherwise only the
	/// last path segment names the bundle asset, so "FW_CountingUpto10/Prefabs/SeaBusPrefab" loads
	/// "SeaBusPrefab" from the resource bundle.
	/// </summary>
	public static Object getAssetAccordingToAvailableResource(string _path)
	{
		AGGameIndex gameIndex = (AGGameIndex)AGGameState.currentGameIndex;
		string bundleName = DownloadUtility.getFileNameForGame(gameIndex);
		if(!bundleName.Equals(string.Empty))
		{	
			
			string[] paths = _path.Split('/');
			string lastPath = paths[paths.Length - 1];
			return GetCurrentlyLoadedGameBundle().Load(lastPath);

		}else
		{
			return Resources.Load(_path);
		}
	}
	
	public static T getAssetAccordingToAvailableResource<T>(string _path) where T: Object
	{
		AGGameIndex gameIndex = (AGGameIndex)AGGameState.currentGameIndex;
		string bundleName = DownloadUtility.getFileNameForGame(gameIndex);
		if(!bundleName.Equals(string.Empty))
		{	
			
			string[] paths = _path.Split('/');
			string lastPath = paths[paths.Length - 1];
			return (T)(Object)GetCurrentlyLoadedGameBundle().Load(lastPath, typeof(T));

		}else
		{
			return (T)(Object)Resources.Load(_path, typeof(T));
		}
	}
	
	//------Utility Functions--------//
	
	public static AssetBundle GetCurrentlyLoadedGameBundle()
	{
		if(CurrentLoadedGame!=null)
		{
			return CurrentLoadedGame.resourceLoadFile.assetBundle;
							
		}
		
		return null;
	}
	
	//---Class Functions-----//
	
	void OnDisable()
	{
		// Unsubscribing here removes this loader's handlers from the static events when
		// UnLoadCurrentGame destroys it.
		DownloadFile.loadFromStorageComplete -= OnLoadFromStorageComplete;
		DownloadFile.loadFromStorageFailed -= OnLoadFromStorageFailed;
	}
	// Use this for initialization
	void Start () 
	{
		sceneLoadFile.loadFileFromLocalStorage(sceneFileName);
		resourceLoadFile.loadFileFromLocalStorage(resourceFileName);
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnLoadFromStorageComplete(DownloadFile _downloadFile)
	{
		Debug.Log("Success:"+_downloadFile.fileName);
		
		if(_downloadFile==sceneLoadFile)
		{
			sceneLoaded = true;	
		}
		if(_downloadFile == resourceLoadFile)
		{
			resourcesLoaded = true;	
		}
			
		
		// Either file may finish first; the complete event is raised only once both flags are set.
		if(sceneLoaded && resourcesLoaded)
		{
			
			if(loadLocalComplete!=null)
			{
				loadLocalComplete(gameIndex);
			}
			
		}
	}
	
	void OnLoadFromStorageFailed(DownloadFile _downloadFile)
	{
		Debug.Log("Fail:"+_downloadFile.fileName);
		
		if(_downloadFile==sceneLoadFile || _downloadFile == resourceLoadFile)
		{
			// After the first failure the loader stops listening, so a later success from the
			// other file never raises loadLocalComplete.
			DownloadFile.loadFromStorageComplete -= OnLoadFromStorageComplete;
			DownloadFile.loadFromStorageFailed -= OnLoadFromStorageFailed;
			
			if(loadLocalFailed!=null)
			{
				loadLocalFailed(gameIndex);
			}
		}
		
	}
}
