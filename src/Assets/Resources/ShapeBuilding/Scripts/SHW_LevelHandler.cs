/*
 * Builds each level of the shape puzzle from parsed level data. LoadLevelNumberWithData reads a
 * level's hashtable, caches its sprite sheet, and builds two things from it. The first is the
 * wireframe outline and name text. The second is a hidden set of target shapes whose names encode
 * frame, scale, rotation and flip. GetCurrentUsedShapesList exposes those targets, getClipList
 * picks the two voice-over clips for the level, and ClearAllDataOfCurrentLevel destroys what was
 * built and releases the level sheet.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Timers;
namespace AssemblyCSharp
{
	public class SHW_LevelHandler 
	{	
		private const string TODO_VOICE_1 = "ShapeBuilding/Sounds/VoiceOver/tangram_intro_1";
		private const string TODO_VOICE_2 = "ShapeBuilding/Sounds/VoiceOver/tangram_todo_1";
		private const string TODO_VOICE_3 = "ShapeBuilding/Sounds/VoiceOver/tangram_todo_2";

		private const string TODO_VOICE_1_AN = "ShapeBuilding/Sounds/VoiceOver/tangram_intro_1_an";
		private const string TODO_VOICE_2_AN = "ShapeBuilding/Sounds/VoiceOver/tangram_todo_1_an";
		private const string TODO_VOICE_3_AN = "ShapeBuilding/Sounds/VoiceOver/tangram_todo_2_an";
		const int SHADOW_INDEX = 0;
		const int SHAPE_INDEX= 1;
		const int DOTTED_FRAME_INDEX = 2;
		const int SHAPE_TEXT_INDEX = 3;
		public string currentShapeName{
			get;
			set;
		}
		Vector3 wireFramePosition = new Vector3(512,509,0);
		
		
		SHW_Parser _parser;
		Hashtable _shapesFrameName;
		/// <summary>
		/// The frame-name table comes from the parser once and maps each shape name in the level
		/// data to a frame in the shared texture-shapes sheet.
		/// </summary>
		public SHW_LevelHandler (SHW_Parser parser)
		{
			_parser = parser;
			_shapesFrameName = _parser.GetShapeFrameNames();
		}
		
		
		int _currentLevelNumber;
		string CurrentLevel_SpriteSheet ;
		ArrayList currentShapesGameObject;
		string voiceOver;
		/// <summary>
		/// LevelNumber is stored for getClipList. The hashtable is expected to hold the keys
		/// images, shapes, name, shadow and voiceOver.
		/// </summary>
		public void LoadLevelNumberWithData(int LevelNumber, Hashtable levelData)
		{
			_currentLevelNumber = LevelNumber;
			ArrayList defaultImagesArray = levelData["images"] as ArrayList;
			ArrayList allShapes = levelData["shapes"] as ArrayList;
			currentShapeName = levelData["name"] as string;
			string shadowPosition = levelData["shadow"] as string;
			voiceOver = levelData["voiceOver"]as string;
			
			CurrentLevel_SpriteSheet = "ShapeBuilding/Levels/SHW_"+currentShapeName;
			CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(CurrentLevel_SpriteSheet+"_data");
			
			CreateWireFrame(defaultImagesArray);
			CreateShapes(allShapes);
			
			Cocos2DExtensions.ToVector2FromNSStringPos(shadowPosition);
			Cocos2DExtensions.ToVector3FromNSStringPos(shadowPosition);
		}
		/// <summary>
		/// The images list is read at indexes 1, 2 and 3, so it needs at least four entries.
		/// </summary>
		void CreateWireFrame(ArrayList images)
		{
			//wireframe holder
			GameObject wireFrameElements = GameObject.Find("WireFrame");
			wireFrameElements.transform.localPosition = new Vector3(0,475,10);
			GameObject whiteShape = null;
			GameObject dottedShape = null;
			whiteShape = Cocos2DExtensions.CreateSpriteWithFrameName(whiteShape,"white_shape",(string)images[SHAPE_INDEX],CurrentLevel_SpriteSheet,true,true);
			
			// The dotted outline is named "dotted_shape". SHW_InterfaceObjects looks up that name
			// to destroy it when the level is completed.
			dottedShape = Cocos2DExtensions.CreateSpriteWithFrameName(dottedShape,"dotted_shape",(string)images[DOTTED_FRAME_INDEX],CurrentLevel_SpriteSheet,true,true);

		

			whiteShape.transform.parent = wireFrameElements.transform;
			dottedShape.transform.parent = wireFrameElements.transform;

			Vector3 aPos = Cocos2DExtensions.Cocos2dToUnity(wireFramePosition);
			// The white shape sits at z 100 and the dotted outline at z -10, so the dotted outline
			// draws in front of the filled white shape.
			aPos.z = 100;
			whiteShape.transform.localPosition = aPos;
			aPos.z = -10;
			dottedShape.transform.localPosition = aPos;
			//shape Text
			
			GameObject textShape = GameObject.Find("SHW_ShapeTEXTName");
			textShape.transform.position = new Vector3(0,-250,0f);
			textShape.SetActive(true);
			Cocos2DExtensions.SetSpriteFrameWithName(textShape,(string)images[SHAPE_TEXT_INDEX],true);
			
			Cocos2DExtensions.SetShader(textShape,"Unlit/Transparent");
			Cocos2DExtensions.SetTexture2D(textShape, CurrentLevel_SpriteSheet, false);
			// The name text is fully set up but left inactive, so it stays hidden until something
			// activates it.
			textShape.SetActive(false);
			
			wireFrameElements.animation.Play();

		}
		
		/// <summary>
		/// Its parameters match the System.Timers elapsed-event signature, so it can serve as a
		/// timer callback. It plays the same sound as playBounceSound.
		/// </summary>
		public void playBounce(System.Object source, ElapsedEventArgs e)
		{
			GameObject wireFrameElements = GameObject.Find("WireFrame");
			wireFrameElements.audio.Play();
		}

		public void playBounceSound()
		{
			GameObject wireFrameElements = GameObject.Find("WireFrame");
			wireFrameElements.audio.Play();
		}
		
		
		void CreateShapes(ArrayList shapes)
		{
			currentShapesGameObject = new ArrayList();
			
			string spriteSheet = "ShapeBuilding/Levels/SHW_Texture_Shapes";
			CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile(spriteSheet+"_data");
			
			GameObject holder = GameObject.Find("TextureShapes");
			currentShapesGameObject = new ArrayList();
			foreach(Hashtable shapeData in shapes)
			{
				string color = shapeData["color"] as string;
				bool flipX = (bool)shapeData["flipX"];
				bool flipY = (bool)shapeData["flipY"];
				string frameName = shapeData["name"] as string;
				string position = shapeData["position"] as string;
				string rotation = shapeData["rotation"] as string;
				string scale = shapeData["scale"] as string;
				
				GameObject shape = null;
				
				// The data name is looked up in the parser's frame table to find the frame in the
				// shared texture-shapes sheet.
				shape = Cocos2DExtensions.CreateSpriteWithFrameName(shape,"shape",_shapesFrameName[frameName] as string	,spriteSheet,true,true);
				
				shape.transform.position = Cocos2DExtensions.Cocos2dToUnity(Cocos2DExtensions.ToVector3FromNSStringPos(position));
				shape.transform.parent = holder.transform;
				
				Cocos2DExtensions.SetShader(shape,"Unlit/UnlitAlphaWithFade");
				
				Cocos2DExtensions.SetColor(shape,Cocos2DExtensions.ToColor(color));
				shape.transform.localScale = Cocos2DExtensions.ToVector3FromNSStringPos(scale);
					// The stored angle is negated before rotating about z, because a positive
					// cocos2d rotation turns clockwise while Unity's positive z turns
					// counterclockwise.
					shape.transform.Rotate(new Vector3(0,0,((float)double.Parse(rotation))*-1));
				
				if(flipX) Cocos2DExtensions.FlipX(shape);
				if(flipY) Cocos2DExtensions.FlipY(shape);
				// The name joins the frame name, the product of x scale, y scale and angle, and 2
				// if flipped or 1 if not. For example, frame "tri" at scale 1×1, angle 45 and no
				// flip becomes "tri451". Shapes with equal names are therefore interchangeable
				// targets in the name match.
				shape.name=frameName+(shape.transform.localScale.x*shape.transform.localScale.y*((float)double.Parse(rotation)))+(((flipX || flipY))?(2):(1));
				currentShapesGameObject.Add(shape);
				// Targets start hidden and are shown only when a piece is snapped onto them.
				shape.SetActive(false);
			}
		}
		public ArrayList GetCurrentUsedShapesList()
		{
			return currentShapesGameObject;
		}
		/// <summary>
		/// Only the level's own sheet is removed. The shared texture-shapes sheet stays cached.
		/// </summary>
		public void ClearAllDataOfCurrentLevel()
		{
			GameObject wireFrameHolder = GameObject.Find("WireFrame");
			foreach(Transform child in wireFrameHolder.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
			GameObject textureShapeHolder = GameObject.Find("TextureShapes");
			foreach(Transform child in textureShapeHolder.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
			CCSpriteFrameCache.sharedSpriteFrameCache.RemoveAllSpriteFramesWithFile(CurrentLevel_SpriteSheet+"_data");			
		}
		/// <summary>
		/// Returns the generic instruction clip followed by the clip named for this shape.
		/// </summary>
		public AudioClip[] getClipList(){
			AudioClip[] clip=new AudioClip[2];
			string voiceOverName;
			// Random.Range with integer bounds excludes the maximum, so the value is 0 to 3.
			// Values 2 and 3 both reach the default case, which makes the third instruction twice
			// as likely as each of the others.
			int randomValue=UnityEngine.Random.Range(0,4);
			// These levels always use the first instruction clip.
			if(_currentLevelNumber == 0 || _currentLevelNumber == 1 || _currentLevelNumber == 2 || _currentLevelNumber == 15 || _currentLevelNumber == 16){
				randomValue=0;
			}
			switch(randomValue){
			case 0:
				// Level 2 never uses the "an" variant of the first clip, even when its name starts
				// with a vowel.
				if(_currentLevelNumber != 2 && isvowel(currentShapeName.Substring(0,1)))
					voiceOverName = TODO_VOICE_1_AN;
				else 
					voiceOverName = TODO_VOICE_1;
				break;
			case 1:
				if(isvowel(currentShapeName.Substring(0,1)))
					voiceOverName = TODO_VOICE_2_AN;
				else 
					voiceOverName = TODO_VOICE_2;
				break;
			default:
				if(isvowel(currentShapeName.Substring(0,1)))
					voiceOverName = TODO_VOICE_3_AN;
				else 
					voiceOverName = TODO_VOICE_3;
				break;
			}
			clip[0] = LoadLocalGame.getAssetAccordingToAvailableResource(voiceOverName) as AudioClip;
			// For example, a voiceOver of "house.mp3" loads
			// ShapeBuilding/Sounds/VoiceOver/SHW_house.
			clip[1] = LoadLocalGame.getAssetAccordingToAvailableResource("ShapeBuilding/Sounds/VoiceOver/SHW_"+voiceOver.Replace(".mp3",string.Empty)) as AudioClip;
			return clip;
		}
		/// <summary>
		/// Only a, e, i, o and u count as vowels, in either case. "y" does not.
		/// </summary>
		public bool isvowel(string str){
			str=str.ToLower();
			if(str=="a"||str=="e"||str=="i"||str=="o"||str=="u")
				return true;
			else 
				return false; 
		}	
	}
}
