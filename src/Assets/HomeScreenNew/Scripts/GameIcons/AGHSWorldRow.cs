/*
 * Builds one horizontal row of home-screen icons from a world table. The world name and device
 * type choose the icon type and prefab. One AGHSGameIcon is created for each available entry in
 * "games", placed left to right in iconContainer, and scrollView is sized to fit the row.
 */
using System;
using System.Collections;
using UnityEngine;

public class AGHSWorldRow : MonoBehaviour
{
	public TextMesh worldNameTextMesh;
	
	public AGScrollView scrollView;
	
	public GameObject iconContainer;
	
	public GameObject worldImage;
	
	public ArrayList worldGameIcons;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void InitializeWithWorldTable(Hashtable _table ){
		
		worldNameTextMesh.text = AGGameState.ResolveTextSize((string) _table["worldName"] , 15);
		
		
		AGHSIconType iconType = AGHSIconType.AGHSIconTypeGame;
		
		string gameName = "Game";
		
		// Any name containing "Video" makes video icons, and the exact name "Books" makes book
		// icons. Any other name makes game icons and hides the side image.
		if(((string)_table["worldName"]).Contains("Video") ){
			
			
			iconType = AGHSIconType.AGHSIconTypeVideo;
			worldImage.SetActive(true);
			worldImage.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/left-ci-tv-ipad") as Texture2D;
			
		}
		else if( _table["worldName"].Equals("Books")){
			
			gameName = "Book";
			iconType = AGHSIconType.AGHSIconTypeBook;
			worldImage.SetActive(true);
			worldImage.renderer.material.mainTexture = Resources.Load("HomeScreenNew/Sprites/left-ci-bookshelf-ipad") as Texture2D;
			
		}
		else{
			
			worldImage.SetActive(false);
		}
		
		ArrayList tempGames = (ArrayList) _table["games"];
		
		bool isPhone = AGUtility.isPhone();
		
		string prefabName = string.Empty;
		
		float iconWidth = AGHSContants.ICON_WIDTH_TAB;
		
		
		if(isPhone){
			
			// For example, a book row on a tablet loads HomeScreenNew/Prefabs/AGBookIconTab. Video
			// rows keep "Game" in the prefab name.
			prefabName = "HomeScreenNew/Prefabs/AG" + gameName + "Icon";
			
			iconWidth = AGHSContants.ICON_WIDTH;
		}
		else{
			
			prefabName = "HomeScreenNew/Prefabs/AG" + gameName + "IconTab";
			
			iconWidth = AGHSContants.ICON_WIDTH_TAB;
		}
		
		
		foreach (Hashtable tempTable in tempGames) {
			
			
			if(worldGameIcons == null){
				
				worldGameIcons = new ArrayList();
				
			}
			
			// Skipped entries take no slot, so the placed icons stay contiguous.
			if(tempTable.ContainsKey("gameNotAvailable")){
				
				continue;
			}
			
			
			GameObject tempIcon = Instantiate(Resources.Load(prefabName)) as GameObject;
			
			tempIcon.transform.parent = iconContainer.transform;
			// Icon n is centred at n*iconWidth + iconWidth/2. With a width of 100, the third icon
			// sits at x = 250.
			tempIcon.transform.localPosition = new Vector3(  worldGameIcons.Count * iconWidth + iconWidth/2  , - AGHSContants.ICON_HEIGHT/2  , 0);
			
			var tempScript = tempIcon.GetComponent<AGHSGameIcon>();
			tempScript.InitializeWithIconTable(tempTable , iconType);
			
			worldGameIcons.Add(tempScript);
		}
		
		scrollView.contentSize = new Vector2(worldGameIcons.Count * iconWidth , AGHSContants.ICON_HEIGHT) ;
		

	}
}
