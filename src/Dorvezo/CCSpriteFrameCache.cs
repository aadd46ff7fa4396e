/*
 * Parses sprite-sheet descriptions kept as JSON text assets, each with a "meta" block giving the
 * sheet image name and pixel size and a "frames" block of named pixel rectangles. For each frame
 * it stores a normalized UV rectangle and the frame's pixel size, and for each sheet image it
 * stores the list of its frame names. One shared instance is reached through
 * sharedSpriteFrameCache, and frames must be added before any lookup, because a missing name only
 * logs a warning and yields an empty value. Loaded names are remembered so repeat loads are
 * skipped, and the remove methods parse the file again to drop the same keys.
 * setUVsForSpriteFrameName writes a frame's UVs onto a GameObject's quad mesh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WyrmTale;

public class CCSpriteFrameCache
{
	private static CCSpriteFrameCache singleton;
	
	/// <summary>
	/// Frame name to UV rectangle as a fraction of the sheet size, with y counted from the bottom
	/// edge.
	/// </summary>
	private Dictionary<string, Rect> _spriteFrames;
	
	/// <summary>
	/// Frame name to the frame's size in sheet pixels, before normalization.
	/// </summary>
	private Dictionary<string, Vector2> _spriteFrameOriginalSizes;
	
	/// <summary>
	/// Sheet image name to the frame names read from it; frames of every sheet share the two flat
	/// dictionaries above.
	/// </summary>
	private Dictionary<string, ArrayList> _textureSheetNames;
	
	/// <summary>
	/// The exact strings passed to the add methods, so the same asset reached through two different
	/// strings is parsed twice.
	/// </summary>
	private ArrayList _addedFileList;
	
	private CCSpriteFrameCache ()
	{
		_spriteFrames = new Dictionary<string, Rect> ();
		_spriteFrameOriginalSizes = new Dictionary<string, Vector2> ();
		_addedFileList = new ArrayList ();
		_textureSheetNames = new Dictionary<string, ArrayList> ();
	}
	
	public void addSpriteFramesWithFile (string filePath)
	{
		if (_spriteFrames == null)
			_spriteFrames = new Dictionary<string, Rect> ();
		if (_spriteFrameOriginalSizes == null)
			_spriteFrameOriginalSizes = new Dictionary<string, Vector2> ();
		if (_addedFileList == null)
			_addedFileList = new ArrayList ();
		if (_textureSheetNames == null)
			_textureSheetNames = new Dictionary<string, ArrayList> ();
		
		// A file already recorded is not parsed again.
		if (_addedFileList.Contains (filePath))
			return;

		var textAssetFile = LoadLocalGame.getAssetAccordingToAvailableResource(filePath) as TextAsset;
	
		// The path is recorded only after the asset loads, so a failed load can be retried by a
		// later call.
		if (textAssetFile == null)
			return;
		
		_addedFileList.Add (filePath);
		JSON asset = new JSON ();
		asset.serialized = textAssetFile.text;
		JSON Meta = asset.ToJSON ("meta");
		string textureSheetName = Meta.ToString ("image");
		
		ArrayList frameSpriteNames = new ArrayList ();
		Vector2 fileSize = (Vector2)Meta.ToJSON ("size");
		JSON frames = asset.ToJSON ("frames");
		Dictionary<string, object> frameDictionary = frames.fields;
		foreach (string frameName in frameDictionary.Keys) {
			JSON frame = frames.ToJSON (frameName);
			Rect pos = (Rect)frame.ToJSON ("frame");
			// The indexer overwrites an earlier entry with the same frame name.
			_spriteFrameOriginalSizes [frameName] = new Vector2 (pos.width, pos.height);
			// Converts the top-left pixel origin to a bottom-left fraction: with a sheet 256 tall,
			// a frame at y 0 and 64 high gives (256-0-64)/256 = 0.75, and its height becomes 0.25.
			pos.y = (fileSize.y - pos.y - pos.height) / fileSize.y;
			pos.x = pos.x / fileSize.x;
			pos.width = pos.width / fileSize.x;
			pos.height = pos.height / fileSize.y;			
			_spriteFrames [frameName] = pos;
			frameSpriteNames.Add (frameName);		
		}
		_textureSheetNames [textureSheetName] = frameSpriteNames;
	}
	
	public void addSpriteFramesWithFile (TextAsset assetFile, string filename)
	{
		if (_spriteFrames == null)
			_spriteFrames = new Dictionary<string, Rect> ();
		if (_spriteFrameOriginalSizes == null)
			_spriteFrameOriginalSizes = new Dictionary<string, Vector2> ();
		if (_addedFileList == null)
			_addedFileList = new ArrayList ();
		if (_textureSheetNames == null)
			_textureSheetNames = new Dictionary<string, ArrayList> ();
		
		// The filename is checked before the null asset, so an already recorded name returns
		// without logging.
		if (_addedFileList.Contains (filename))
			return;
		
		if (assetFile == null) {
			Debug.LogError ("File Not found " + filename);
			return;
		}
		
		_addedFileList.Add (filename);
		JSON asset = new JSON ();
		asset.serialized = assetFile.text;
		JSON Meta = asset.ToJSON ("meta");
		string textureSheetName = Meta.ToString ("image");
		
		ArrayList frameSpriteNames = new ArrayList ();
		Vector2 fileSize = (Vector2)Meta.ToJSON ("size");
		JSON frames = asset.ToJSON ("frames");
		Dictionary<string, object> frameDictionary = frames.fields;
		foreach (string frameName in frameDictionary.Keys) {
			JSON frame = frames.ToJSON (frameName);
			Rect pos = (Rect)frame.ToJSON ("frame");
			// Add throws on a frame name that is already cached, and this file's name and earlier
			// frames are already stored by then.
			_spriteFrameOriginalSizes.Add (frameName, new Vector2 (pos.width, pos.height));
			pos.y = (fileSize.y - pos.y - pos.height) / fileSize.y;
			pos.x = pos.x / fileSize.x;
			pos.width = pos.width / fileSize.x;
			pos.height = pos.height / fileSize.y;			
			_spriteFrames.Add (frameName, pos);
			frameSpriteNames.Add (frameName);		
		}
		// Add also throws if this sheet image name is already present.
		_textureSheetNames.Add (textureSheetName, frameSpriteNames);
	}
	
	/// <summary>
	/// Scans every sheet's list linearly, and the first sheet found holding the name is returned;
	/// with no match it logs and returns string.Empty.
	/// </summary>
	public string GetTextureSheetNameForFrameName (string frameName)
	{
		foreach (string textureSheetName in _textureSheetNames.Keys) {
			ArrayList spriteFrameNames;
			_textureSheetNames.TryGetValue (textureSheetName, out spriteFrameNames);
			foreach (string spriteFrameName in spriteFrameNames) {
				if (spriteFrameName.Equals (frameName))
					return textureSheetName;
			}
		}

		Debug.LogWarning ("File Name not found, FrameName" + frameName);
		return string.Empty;
	}
	
	public static CCSpriteFrameCache sharedSpriteFrameCache {
		get {
			// Created lazily on first access, with no locking.
			if (singleton == null)
				singleton = new CCSpriteFrameCache ();
			return singleton;
		}
	}
	
	public Rect GetUVForFrameName (string frameName)
	{
		Rect spriteRect;
		if (_spriteFrames.TryGetValue (frameName, out spriteRect)) {
			return spriteRect;
		} else {
			Debug.LogWarning ("UV not found for Sprite Frame " + frameName);
		}
		// An unknown frame yields a zero Rect.
		return new Rect ();
	}
	
	public Vector2 GetSizeForFrameName (string frameName)
	{
		Vector2 spriteRect;
		if (_spriteFrameOriginalSizes.TryGetValue (frameName, out spriteRect)) {
			return spriteRect;
		} else {
			Debug.LogWarning ("Size not found for Sprite Frame " + frameName);
		}
		return new Vector2 ();
	}
	
	/// <summary>
	/// Unknown names are skipped, so the result can be shorter than the input and its indices then
	/// no longer match.
	/// </summary>
	public List<Rect> GetUVsForFrameNames (List<string> frameNames)
	{
		List<Rect> UVS = new List<Rect> ();
		foreach (string frameName in frameNames) {
			Rect pos;
			if (_spriteFrames.TryGetValue (frameName, out pos)) {			
				UVS.Add (pos);			
			} else {
				Debug.LogWarning ("UV not found for Sprite Frame " + frameName);
			}
		}
		return UVS;
	}
	
	public void setUVsForSpriteFrameName (GameObject gameObject, string spriteFrameName)
	{
		Rect pos;
		if (_spriteFrames.TryGetValue (spriteFrameName, out pos)) {
			UpdateUVs (gameObject, pos);
		} else {
			Debug.LogWarning ("Sprite Frame Not Found make sure the tex file is loaded " + spriteFrameName);
		}
	}
	
	public void setTextureForSpriteWithSpriteFrameName (GameObject gameObject, string spriteFrameName, Texture2D texture)
	{
		// Changes the shared material, which affects every renderer that uses it.
		gameObject.renderer.sharedMaterial.mainTexture = texture;
		gameObject.renderer.sharedMaterial.shader = Shader.Find ("Unlit/UnlitAlphaWithFade");
		setUVsForSpriteFrameName (gameObject, spriteFrameName);
	}
	
	public void RemoveSpriteFrames ()
	{
		_spriteFrames.Clear ();
		_spriteFrameOriginalSizes.Clear ();
		_addedFileList.Clear ();
		_textureSheetNames.Clear ();
	}
	
	/// <summary>
	/// The file must still load; its frame keys are removed even if a later sheet has since
	/// overwritten them.
	/// </summary>
	public void RemoveAllSpriteFramesWithFile (string filePath)
	{
		TextAsset textAssetFile = LoadLocalGame.getAssetAccordingToAvailableResource(filePath) as TextAsset;
		if (textAssetFile == null) {
			Debug.LogError ("File Not found " + filePath);
			return;
		}
		_addedFileList.Remove (filePath);
		JSON asset = new JSON ();
		asset.serialized = textAssetFile.text;
		JSON Meta = asset.ToJSON ("meta");
		string textureSheetName = Meta.ToString ("image");
		_textureSheetNames.Remove (textureSheetName);
		JSON frames = asset.ToJSON ("frames");
		Dictionary<string, object> frameDictionary = frames.fields;
		foreach (string frameName in frameDictionary.Keys) {
			_spriteFrames.Remove (frameName);
			_spriteFrameOriginalSizes.Remove (frameName);
		}
	}
	
	public void RemoveAllSpriteFramesWithFile (TextAsset assetFile, string filename)
	{
		if (assetFile == null) {
			Debug.LogError ("asset file is null " + filename);
			return;
		}
		_addedFileList.Remove (filename);
		JSON asset = new JSON ();
		asset.serialized = assetFile.text;
		JSON Meta = asset.ToJSON ("meta");
		string textureSheetName = Meta.ToString ("image");
		_textureSheetNames.Remove (textureSheetName);
		JSON frames = asset.ToJSON ("frames");
		Dictionary<string, object> frameDictionary = frames.fields;
		foreach (string frameName in frameDictionary.Keys) {
			_spriteFrames.Remove (frameName);
			_spriteFrameOriginalSizes.Remove (frameName);
		}
	}
	
	
	/// <summary>
	/// Expects a mesh of at least four vertices ordered bottom-left, bottom-right, top-left,
	/// top-right; the UVs are written in that order. With Reset set, the full 0 to 1 texture is
	/// used instead of AtlasUVs.
	/// </summary>
	void UpdateUVs (GameObject MeshOject, Rect AtlasUVs, bool Reset = false)
	{
		var filter = MeshOject.GetComponent<MeshFilter> ();
		// MeshFilter.mesh gives this object its own mesh instance, so other objects that shared
		// the mesh keep their UVs.
		var mesh = filter.mesh;
				
		var coords = mesh.vertices;
		var uvs = new Vector2[coords.Length];


		// assign the UV based on the sprite frame's X and Y
		uvs [0].x = Reset ? 0 : AtlasUVs.x;
		uvs [0].y = Reset ? 0 : AtlasUVs.y;
		uvs [1].x = Reset ? 1 : AtlasUVs.x + AtlasUVs.width;
		uvs [1].y = Reset ? 0 : AtlasUVs.y;
		uvs [2].x = Reset ? 0 : AtlasUVs.x;
		uvs [2].y = Reset ? 1 : (AtlasUVs.y + AtlasUVs.height);
		// With AtlasUVs at (0.25, 0.75) and size (0.5, 0.25), the corners span x 0.25 to 0.75 and
		// y 0.75 to 1.0.
		uvs [3].x = Reset ? 1 : (AtlasUVs.x + AtlasUVs.width);
		uvs [3].y = Reset ? 1 : (AtlasUVs.y + AtlasUVs.height);
		
		mesh.uv = uvs;
		
		mesh.vertices = coords;
		mesh.RecalculateBounds ();
		mesh.RecalculateNormals ();
	}
	
	
}
