/*
 * Runs a pollen-sharing math round. A big bee drops pollen clumps, or for multiplication clumps
 * keep arriving on a timer, and the player drags them with one finger onto per-bee plates, a
 * shared tray or an extra basket. Every drop is scored against counts read from PD_DataManager.
 * The skill name from the data manager selects positions, textures, hint type and whether plates
 * or a single tray are used. The finger handlers share currentClump and dragFingerIndex: finger
 * down picks a clump up, drag move carries it, and finger up tests it against plate, tray and
 * basket in that order. A solved question goes through ChangeQuestion, CleanLevel,
 * SetupEnvironment and CreateBigBee, chained by Invoke with method names as strings, so renaming
 * those methods breaks the timers.
 */
using System;
using System.Collections;
using UnityEngine;

public class PD_GameLayer : MonoBehaviour
{
	#region Variables
	private const int kNUM_CLUMPS = 20;
	/// <summary>
	/// Seconds to wait before the scheduled CheckForQuestionCompletion runs in multiplication,
	/// giving the player time to change the tray before the answer is judged.
	/// </summary>
	private const float kTIME_QUES_COMPLETION = 5f;
	/// <summary>
	/// Passed to Invoke and CancelInvoke, so it must match the method name exactly.
	/// </summary>
	private const string kMETHOD_CHECK_QUES_COMP = "CheckForQuestionCompletion";

	/// <summary>
	/// Leaf position restored by every skill except multiplication, which rescales the leaf and
	/// moves it sideways instead.
	/// </summary>
	private Vector3 POS_LEAF = new Vector3(26, -330, -300);
	
	/// <summary>
	/// Attempt counters are only written to the debug log in ChangeQuestion; scoring itself goes
	/// through PD_DataManager.
	/// </summary>
	private int levelAttemptsCount = 0;
	private int correctAnsCount = 0;	
	/// <summary>
	/// True while the tray and bees blink in multiplication. While it is set, touching the tray or
	/// tapping a bee submits the answer at once instead of waiting for the timer.
	/// </summary>
	private bool isBlinkStarted = false;
	/// <summary>
	/// Keeps the completion check from being queued twice; UnScheduleCheckForQuestionCompletion
	/// clears it.
	/// </summary>
	private bool isQuesCompCheckScheduled = false;
	
	/// <summary>
	/// Starts as "multiples". When the first question is also multiples, SetupEnvironment returns
	/// before loading textures, so the pollen and basket types keep their initial values below.
	/// </summary>
	public string currentSkillName = "multiples";
	private PD_Pollen.PollenType currentPollenType = PD_Pollen.PollenType.PollenTypeA;
	private PD_Big_Bee.PD_Basket_Type currentBasketType = PD_Big_Bee.PD_Basket_Type.PD_Basket_TypeA;

	/// <summary>
	/// Vertical offset added to every plate y, e.g. a single plate ends at y = -300 + -20 = -320.
	/// </summary>
	private int diff = -20;

	/// <summary>
	/// Slide-in time for bees, plates and tray. It is also the delay before ResetVars, so input
	/// stays blocked until the bees have arrived.
	/// </summary>
	private float animTime = 0.5f;

	public PD_Clump currentClump = null;
	public PD_Tray currentTray = null;
	
	/// <summary>
	/// -1 means no clump is held. Otherwise only events from this finger move or drop currentClump.
	/// </summary>
	private int dragFingerIndex = -1;
	
	/// <summary>
	/// Starts true so touches are ignored until the first bees land and ResetVars clears it.
	/// ChangeQuestion sets it again for the next round.
	/// </summary>
	private bool changingLevel = true;
	
	public PD_BgLayer background = null;
	public RU_Sprite sprite_fg = null;
	public RU_Sprite sprite_leaf = null;
	
	/// <summary>
	/// Ten resting spots for loose clumps, filled by CreateClumpsPositionArray in Start before any
	/// clump is dropped.
	/// </summary>
	public ArrayList clumpPositions = null;

	/// <summary>
	/// Bees, loose clumps and plates of the current round. A clump leaves currentClumps when placed
	/// and rejoins it when popped back out.
	/// </summary>
	public ArrayList currentBees = null;
	public ArrayList currentClumps = null;
	public ArrayList currentPlates = null;
	
	public PD_Hint currentHint = null;
	public PD_Basket currentBasket = null;

	public PD_Hand currentHand = null;

	public TextMesh label = null;
	
	/// <summary>
	/// Once qusPlayedCount reaches this value, CleanLevel loads the next game instead of building
	/// another round.
	/// </summary>
	private int questionLimit = 5000000;
	
	private int qusPlayedCount = 0;
	
	/// <summary>
	/// Set when a clump is taken back out of a plate, tray or basket. A release away from every
	/// target then plays the intro sound and re-checks the answer.
	/// </summary>
	private bool isClumpPopped = false;
	#endregion
	
	#region Create Objects
	
	/// <summary>
	/// Registers the sprite atlases in the shared frame cache. It runs in Awake so the frames exist
	/// before Start creates the hand, bees and clumps.
	/// </summary>
	private void LoadSpriteSheets()
	{
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("PollenDistribution/Sprites/PD_SS_Assets_data");
		
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("PollenDistribution/Sprites/PD_SS_Bee_Idle_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("PollenDistribution/Sprites/PD_SS_Bee_Idle2_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("PollenDistribution/Sprites/PD_SS_Bee_Yes_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("PollenDistribution/Sprites/PD_SS_Bee_No_data");
		CCSpriteFrameCache.sharedSpriteFrameCache.addSpriteFramesWithFile("PollenDistribution/Sprites/PD_SS_Bee_Touch1_data");
	}
	
	/// <summary>
	/// Returns fixed bee positions for 1 to 5 bees, with a layout chosen by skill. Any other count
	/// yields an empty list, and CreateBees indexes it once per bee, so counts above 5 go out of
	/// range there.
	/// </summary>
	private ArrayList GetPositionsArrayForBees(int totalBees)
	{
		ArrayList posArray = new ArrayList(totalBees);
		
		// Transition row sits around the centre, each y lowered by a further 10.
		if(currentSkillName.Equals("transition"))
		{
			if(totalBees == 1)
			{
				posArray.Add(new Vector3(28, -216 - 10, -150));
			}
			else if(totalBees == 2)
			{
				posArray.Add(new Vector3(-68, -222 - 10, -150));
				posArray.Add(new Vector3(112, -232 - 10, -150));
			}
			else if(totalBees == 3)
			{
				posArray.Add(new Vector3(-128, -220 - 10, -150));
				posArray.Add(new Vector3(28, -216 - 10, -150));
				posArray.Add(new Vector3(188, -230 - 10, -150));
			}			
			else if(totalBees == 4)
			{
				posArray.Add(new Vector3(-198, -220 - 10, -150));
				posArray.Add(new Vector3(-46, -216 - 10, -150));
				posArray.Add(new Vector3(104, -220 - 10, -150));
				posArray.Add(new Vector3(262, -240 - 10, -150));
			}
			else if(totalBees == 5)
			{
				posArray.Add(new Vector3(-260, -232 - 10, -150));
				posArray.Add(new Vector3(-110, -220 - 10, -150));
				posArray.Add(new Vector3(30, -218 - 10, -150));
				posArray.Add(new Vector3(174, -226 - 10, -150));
				posArray.Add(new Vector3(320, -252 - 10, -150));
			}
		}
		else if(currentSkillName.Equals("multiplication"))
		{
			// Multiplication bees are grouped to the right, clear of the tray, which sits on the
			// left at x -212.
			if(totalBees == 1)
			{
				posArray.Add(new Vector3(350, -278, -150));
			}
			else if(totalBees == 2)
			{
				posArray.Add(new Vector3(286, -286, -150));
				posArray.Add(new Vector3(424, -286, -150));
			}
			else if(totalBees == 3)
			{
				posArray.Add(new Vector3(240, -294, -150));
				posArray.Add(new Vector3(350, -314, -150));
				posArray.Add(new Vector3(454, -290, -150));
			}			
			else if(totalBees == 4)
			{
				posArray.Add(new Vector3(180, -286, -150));
				posArray.Add(new Vector3(280, -306, -150));
				posArray.Add(new Vector3(380, -286, -150));
				posArray.Add(new Vector3(480, -306, -150));
			}
			else if(totalBees == 5)
			{
				posArray.Add(new Vector3(106, -250, -150));
				posArray.Add(new Vector3(198, -290, -150));
				posArray.Add(new Vector3(288, -250, -150));
				posArray.Add(new Vector3(380, -290, -150));
				posArray.Add(new Vector3(468, -250, -150));
			}
		}
		else
		{
			// For factors, division, multiples
			if(totalBees == 1)
			{
				posArray.Add(new Vector3(30, -216 - 16, -150));
			}
			else if(totalBees == 2)
			{
				posArray.Add(new Vector3(-128, -220 - 10, -150));
				posArray.Add(new Vector3(166, -224 - 16, -150));
			}
			else if(totalBees == 3)
			{
				posArray.Add(new Vector3(-208, -218 - 16, -150));
				posArray.Add(new Vector3(40, -216 - 10, -150));
				posArray.Add(new Vector3(276, -234 - 18, -150));
			}			
			else if(totalBees == 4)
			{
				posArray.Add(new Vector3(-270, -226 - 18, -150));
				posArray.Add(new Vector3(-72, -220 - 8, -150));
				posArray.Add(new Vector3(134, -222 - 16, -150));
				posArray.Add(new Vector3(334, -242 - 22, -150));
			}
			else if(totalBees == 5)
			{
				posArray.Add(new Vector3(-318, -232 - 18, -150));
				posArray.Add(new Vector3(-142, -218 - 16, -150));
				posArray.Add(new Vector3(34, -216 - 12, -150));
				posArray.Add(new Vector3(204, -226 - 18, -150));
				posArray.Add(new Vector3(368, -252 - 18, -150));
			}
		}
		
		return posArray;
	}
	
	/// <summary>
	/// Plate positions for 1 to 5 plates, each shifted down by diff. Other counts return an empty
	/// list.
	/// </summary>
	private ArrayList GetPositionsArrayForPlates(int totalPlates)
	{
		ArrayList posArray = new ArrayList(totalPlates);
		
		if(totalPlates == 1)
		{
			posArray.Add(new Vector3(34, -300 + diff, -350));
		}
		else if(totalPlates == 2)
		{
			posArray.Add(new Vector3(-110, -300 + diff, -350));
			posArray.Add(new Vector3(162, -306 + diff, -350));
		}
		else if(totalPlates == 3)
		{
			posArray.Add(new Vector3(-200, -308 + diff, -350));
			posArray.Add(new Vector3(44, -298 + diff, -350));
			posArray.Add(new Vector3(278, -320 + diff, -350));
		}			
		else if(totalPlates == 4)
		{
			posArray.Add(new Vector3(-262, -318 + diff, -350));
			posArray.Add(new Vector3(-66, -302 + diff, -350));
			posArray.Add(new Vector3(144, -310 + diff, -350));
			posArray.Add(new Vector3(336, -334 + diff, -350));
		}
		else if(totalPlates == 5)
		{
			posArray.Add(new Vector3(-298, -330 + diff, -350));
			posArray.Add(new Vector3(-126, -306 + diff, -350));
			posArray.Add(new Vector3(38, -300 + diff, -350));
			posArray.Add(new Vector3(206, -318 + diff, -350));
			posArray.Add(new Vector3(336, -336 + diff, -350));
		}
		
		return posArray;
	}
	
	/// <summary>
	/// Transition and multiplication get one tray; other skills get one plate per bee. Each plate
	/// is paired with the bee at the same index, so this must run after CreateBees has filled
	/// currentBees.
	/// </summary>
	private void CreatePlates()
	{
		if(currentSkillName.Equals("transition") || currentSkillName.Equals("multiplication"))
		{		
			PD_Tray tray = PD_Tray.CreateTrayWithPrefab("Tray");
			Vector3 finalPos = new Vector3(28, -336, -350);
			
			if(currentSkillName.Equals("multiplication"))
			{
				// The multiplication tray is placed directly and made fully opaque, with no slide.
				tray.gameObject.transform.position = new Vector3(-212, -336, -350);
				tray.sprite_trayBack.gameObject.SetOpacity(1);
				tray.sprite_trayFront.gameObject.SetOpacity(1);
			}
			else
			{			
				// The transition tray starts 200 above its final spot, slides down linearly and
				// fades in.
				tray.gameObject.transform.position = new Vector3(finalPos.x, finalPos.y + 200, finalPos.z);
				iTween.MoveTo(tray.gameObject, iTween.Hash("position", finalPos, "time", animTime,
				                                           "easeType", iTween.EaseType.linear));
				tray.FadeIn();
			}
			
			currentTray = tray;
		}
		else
		{		
			int totalPlates = PD_DataManager.SharedInstance.numberOfBees;
			ArrayList posArray = GetPositionsArrayForPlates(totalPlates);
			
			string assetSkillName = PD_DataManager.SharedInstance.GetCurrentSkillEnviromentName();
	
			for(int i = 0; i < PD_DataManager.SharedInstance.numberOfBees; i++)
			{
				PD_Plate plate = PD_Plate.CreatePlateWithPrefab("Plate");
				plate.UpdateTextureForSkill(assetSkillName);
				// This pairing lets plate drops play the animation of the matching bee.
				plate.bee = (PD_Bee)currentBees[i];
				
				Vector3 finalPos = (Vector3)posArray[i];
				// Plates slide down from 200 above their final spot, like the transition tray.
				plate.gameObject.transform.position = new Vector3(finalPos.x, finalPos.y + 200, finalPos.z);
				iTween.MoveTo(plate.gameObject, iTween.Hash("position", finalPos, "time", animTime,
				                                 "easeType", iTween.EaseType.linear));
				plate.FadeIn();
	
				currentPlates.Add(plate);
			}
		}
	}
	
	/// <summary>
	/// Builds a hint only when none exists, so CreateBees can call it once per bee and still get a
	/// single hint each round; CleanLevel removes it. Multiples gets no hint here, because its bees
	/// build their own through CreateHintAndScheduleIdleAnimation.
	/// </summary>
	private void CreateHint()
	{
		// Hint sits at y 220, near the top of the screen.
		int yPos = 164 + 56;
		if(currentHint == null)
		{
			if(currentSkillName.Equals("factors"))
			{
				currentHint = PD_Hint.CreateHintForFactors(PD_DataManager.SharedInstance.GetRequiredPollenCount());
				currentHint.gameObject.transform.position = new Vector3(0, yPos, -50);
			}
			else if(currentSkillName.Equals("division"))
			{
				currentHint = PD_Hint.CreateHintForDivision(
					PD_DataManager.SharedInstance.GetRequiredPollenCount(),
					PD_DataManager.SharedInstance.numberOfBees);
				currentHint.gameObject.transform.position = new Vector3(0, yPos, -50);
			}
			else if(currentSkillName.Equals("transition") || currentSkillName.Equals("multiplication"))
			{
				currentHint = PD_Hint.CreateHintForTransition(
					PD_DataManager.SharedInstance.numberOfPollensPerBee,
					PD_DataManager.SharedInstance.numberOfBees);
				currentHint.gameObject.transform.position = new Vector3(0, yPos, -50);
			}
		}
	}
	
	/// <summary>
	/// Creates one bee per position, with bee type i + 1 so that bees differ. Each bee starts 100
	/// below its spot, springs up with easeOutBack, and iTween then calls the named method on the
	/// bee itself.
	/// </summary>
	private void CreateBees()
	{
		int total = PD_DataManager.SharedInstance.numberOfBees;
		ArrayList posArray = GetPositionsArrayForBees(total);

		for(int i = 0; i < PD_DataManager.SharedInstance.numberOfBees; i++)
		{
			int beeTypeIndex = i + 1;
			
			PD_Bee bee = PD_Bee.CreateBeeWithType("Bee", (PD_Bee.PD_BeeType)beeTypeIndex);
			Vector3 finalPos = (Vector3)posArray[i];
				
			bee.gameObject.transform.position = new Vector3(finalPos.x, finalPos.y - 100, finalPos.z);
			
			bool scheduleIdleAnim = true;
			string methodName = "ScheduleIdleAnimation";

			// For multiples the bee creates the hint after its entry animation.
			if(currentSkillName.Equals("multiples"))
			{
				methodName = "CreateHintAndScheduleIdleAnimation";
			}
			else if(currentSkillName.Equals("factors") || currentSkillName.Equals("division"))
			{
				CreateHint();
			}
			else if(currentSkillName.Equals("transition"))
			{
				methodName = "CreateHintAndScheduleIdleAnimation";
				CreateHint();
			}
			else if(currentSkillName.Equals("multiplication"))
			{
				// Multiplication bees skip the entry slide: they are placed at their spot, scaled
				// to 0.85 and given their hint at once, so the iTween move is turned off.
				CreateHint();
				bee.gameObject.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
				bee.gameObject.transform.position = finalPos;
				bee.shouldScaleDownHint = true;
				bee.CreateHintAndScheduleIdleAnimation();
				scheduleIdleAnim = false;
			}

			if(scheduleIdleAnim)
			{
				iTween.MoveTo(bee.gameObject, iTween.Hash("position", finalPos, "time", animTime,
				                                          "easeType", iTween.EaseType.easeOutBack, "oncomplete", methodName,
				                                          "oncompletetarget", bee.gameObject));
			}
			
			currentBees.Add(bee);

			// Queued once per bee, all with the same delay, so changingLevel clears just as the
			// bees finish arriving.
			Invoke("ResetVars", animTime);
		}
		
		// Restarts the idle sound schedule once the bees are on screen.
		PD_SoundManager.SharedInstance.ScheduelIdleSound();
	}

	/// <summary>
	/// Places six clumps off to the upper left and gives each a random resting spot. Traced:
	/// (-140,200), (-220,100), (-300,0), then after the third a reset to (300,200), (220,100),
	/// (140,0). One second later the repeating spawner starts.
	/// </summary>
	private void CreateClumpsForMultiplication()
	{
		int incrementX = -80;
		int incrementY = -100;

		int startPosX = -140;
		int startPosY = 200;

		// Create 6 clumps and their positions
		for (int i = 1; i <= 6; i++)
		{
			// Random.Range with int bounds excludes the maximum, so the index runs from 0 to Count
			// - 1.
			Vector3 pos = (Vector3)clumpPositions[UnityEngine.Random.Range(0, clumpPositions.Count)];
			
			int pollens = PD_DataManager.SharedInstance.numberOfPollenPerClump;
			PD_Clump clump = PD_Clump.CreateClumpWithPollens(pollens, currentPollenType);
			// Clumps made here get mainLayer set; clumps made in DropClump do not.
			clump.mainLayer = this;
			clump.startPosition = pos;
			
			clump.transform.position = new Vector3(startPosX, startPosY, -380);
			
			currentClumps.Add(clump);
			
			clump.StartWaveAnimation();

			if(i == 3)
			{
				startPosX = 300;
				startPosY = 200;
			}
			else
			{
				startPosX += incrementX;
				startPosY += incrementY;
			}
		}

		Invoke("CreateRandomClumpsForMultiplication", 1f);
	}

	/// <summary>
	/// Adds three clumps far to the left, at (-700,200), (-780,100) and (-860,0), then queues
	/// itself again every 2.5 seconds until RemoveClumps cancels it. The CancelInvoke at the start
	/// clears any pending call, so only one chain of calls runs.
	/// </summary>
	private void CreateRandomClumpsForMultiplication()
	{
		CancelInvoke("CreateRandomClumpsForMultiplication");

		int incrementX = -80;
		int incrementY = -100;
		
		int startPosX = -700;
		int startPosY = 200;
		
		// Create 3 clumps and their positions
		for (int i = 1; i <= 3; i++)
		{			
			Vector3 pos = (Vector3)clumpPositions[UnityEngine.Random.Range(0, clumpPositions.Count)];
			
			int pollens = PD_DataManager.SharedInstance.numberOfPollenPerClump;
			PD_Clump clump = PD_Clump.CreateClumpWithPollens(pollens, currentPollenType);
			clump.mainLayer = this;
			clump.startPosition = pos;
			
			clump.transform.position = new Vector3(startPosX, startPosY, -380);
			
			currentClumps.Add(clump);
			
			clump.StartWaveAnimation();

			startPosX += incrementX;
			startPosY += incrementY;
		}

		Invoke("CreateRandomClumpsForMultiplication", 2.5f);
	}
	
	/// <summary>
	/// Multiplication has no big bee: clumps start arriving and bees and the tray are added at
	/// once. Other skills bring in the big bee from the top left, tilted by 310 degrees, pass it
	/// the clumps to drop, and pass the name AddBeesAndPlates to DropClumps.
	/// </summary>
	private void CreateBigBee()
	{
		if(currentSkillName.Equals("multiplication"))
		{
			CreateClumpsForMultiplication();
			AddBeesAndPlates();
		}
		else
		{
			// Create Big Bee
			PD_Big_Bee bigBee = PD_Big_Bee.CreateBigBee("Zee", currentBasketType, this);
			bigBee.gameObject.transform.position = new Vector3(-800.0f, 380.0f, -150.0f);
			
			// Do initial animation for big bee
			bigBee.gameObject.transform.Rotate(0.0f, 0.0f, 310.0f);
			
			int numPollens = PD_DataManager.SharedInstance.numberOfPollens;
			int pollensPerClump = PD_DataManager.SharedInstance.numberOfPollenPerClump;

			if(pollensPerClump == 1)
			{
				// With one pollen per clump, the plain pollen count is passed instead of a list of
				// clump infos.
				bigBee.DropClumps(numPollens, "AddBeesAndPlates");
			}
			else
			{
				// Integer division, e.g. 12 pollens at 3 per clump gives 4 clumps; 13 pollens
				// would also give 4.
				int clumpsTotal = numPollens / pollensPerClump;
				
				ArrayList array = new ArrayList(clumpsTotal);
				for (int i = 0; i < clumpsTotal; i++)
				{
					PD_Clump_Info info = new PD_Clump_Info(pollensPerClump);
					array.Add(info);
				}

				bigBee.DropClumps(array, "AddBeesAndPlates");
			}
		}
		
		PD_SoundManager.SharedInstance.PlayIntroSoundForSkill(currentSkillName);
	}
	
	/// <summary>
	/// Two rows of five spots, at y 80 and y -46, with x running from -512 to 512 in steps of 256.
	/// DropClump folds indices 10 and above back onto these ten.
	/// </summary>
	private void CreateClumpsPositionArray()
	{
		clumpPositions = new ArrayList(19);
		clumpPositions.Add(new Vector3(-512, 80, -380));
		clumpPositions.Add(new Vector3(-256, 80, -380));
		clumpPositions.Add(new Vector3( 0, 80, -380));
		clumpPositions.Add(new Vector3( 256, 80, -380));
		clumpPositions.Add(new Vector3( 512, 80, -380));

		clumpPositions.Add(new Vector3(-512, -46, -380));
		clumpPositions.Add(new Vector3(-256, -46, -380));
		clumpPositions.Add(new Vector3( 0, -46, -380));
		clumpPositions.Add(new Vector3( 256, -46, -380));
		clumpPositions.Add(new Vector3( 512, -46, -380));
	}
	#endregion
	
	#region Question Completion Management
	/// <summary>
	/// Transition needs the tray to hold exactly GetRequiredPollenCount(). Multiplication needs
	/// exactly pollensPerBee times bees, e.g. 4 per bee with 3 bees is correct at 12 and not at 11
	/// or 13. Other skills need every plate to hold exactly pollensPerBee. On success it increments
	/// both counters, and multiplication returns before the basket check and the counter updates.
	/// </summary>
	private bool CalculateCorrectAttempt()
	{
		int numPollensPerBee = PD_DataManager.SharedInstance.numberOfPollensPerBee;
		int requiredPollenCount = PD_DataManager.SharedInstance.GetRequiredPollenCount();
		int numBees = PD_DataManager.SharedInstance.numberOfBees;
		
		if(currentSkillName.Equals("transition"))
		{
			if(currentTray.pollenCount != requiredPollenCount)
			{
				return false;
			}
		}
		else if(currentSkillName.Equals("multiplication"))
		{
			if(currentTray.pollenCount < (numPollensPerBee * numBees))
			{
				return false;
			}
			else if(currentTray.pollenCount == (numPollensPerBee * numBees))
			{
				// Correct Answer
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			// With no plates this loop passes, leaving the result to the basket check.
			foreach(PD_Plate plate in currentPlates)
			{
				if(plate.pollenCount != numPollensPerBee)
				{
					return false;
				}
			}
		}
		
		
		// Check last pollen in clump case
		if(currentBasket != null && !currentBasket.IsBasketHasCorrectClumpsCount())
		{
			return false;
		}

		levelAttemptsCount++;
		correctAnsCount++;
		
		return true;
	}
	
	/// <summary>
	/// Multiplication counts as wrong only when the tray holds more than pollensPerBee times bees,
	/// and it changes no counter. Other skills count as wrong only once no loose clumps are left,
	/// i.e. everything has been placed without being correct.
	/// </summary>
	private bool CalculateWrongAttempt()
	{
		if(currentSkillName.Equals("multiplication"))
		{
			int numPollensPerBee = PD_DataManager.SharedInstance.numberOfPollensPerBee;
			int numBees = PD_DataManager.SharedInstance.numberOfBees;
			
			if(currentTray.pollenCount <= (numPollensPerBee * numBees))
			{
				return false;
			}

			return true;
		}
		else if(currentClumps.Count > 0)
		{
			return false;
		}

		levelAttemptsCount++;
		
		return true;
	}
	
	/// <summary>
	/// Removal is queued through Invoke on each plate, while the list is emptied right away so that
	/// scoring and picking no longer see these plates.
	/// </summary>
	private void RemovePlates()
	{
		foreach(PD_Plate plate in currentPlates)
		{
			plate.Invoke("RemoveFromParent", 0.0f);
		}
		
		currentPlates.RemoveRange(0, currentPlates.Count);
		
		if(currentTray != null)
		{
			currentTray.RemoveFromParent();
			currentTray = null;
		}
	}
	
	private void RemoveClumps()
	{
		// Stops the multiplication spawner first, so no new clumps appear after the list is
		// cleared.
		CancelInvoke("CreateRandomClumpsForMultiplication");

		foreach(PD_Clump clump in currentClumps)
		{
			clump.Invoke("RemoveFromParent", 0.0f);
		}
		
		currentClumps.RemoveRange(0, currentClumps.Count);
	}
	
	/// <summary>
	/// Reached through Invoke after the bee entry time; it re-enables input.
	/// </summary>
	private void ResetVars()
	{
		changingLevel = false;
	}
	
	/// <summary>
	/// Runs three seconds after ChangeQuestion. Bees are not removed here because
	/// RunYesAnimationOnAllBees has already emptied that list. It then either moves on to the next
	/// game or reskins through SetupEnvironment and starts the next round two seconds later.
	/// </summary>
	private void CleanLevel()
	{
		RemovePlates();
		RemoveClumps();
	
		if(currentHint != null)
		{
			currentHint.RemoveFromParent();
			currentHint = null;
		}
		
		if(currentBasket != null)
		{
			currentBasket.RemoveFromParent();
			currentBasket = null;
		}
		
		if(qusPlayedCount >= questionLimit)
		{
			AGGameState.loadNextGameInLoop(AGGameIndex.k_BeeWorld_ObjectBaseDivision);
		}
		else
		{
			PD_SoundManager.SharedInstance.UnScheduleIdleSound();
			SetupEnvironment();
			Invoke("CreateBigBee", 2);
		}
	}
	
	/// <summary>
	/// Every bee plays its yes animation and destroys itself 1.5 seconds later. The list is cleared
	/// at once, so taps and scoring stop seeing the bees.
	/// </summary>
	private void RunYesAnimationOnAllBees()
	{
		foreach(PD_Bee bee in currentBees)
		{
			bee.RunYesAnimation();
			bee.Invoke("HideAndDestroy", 1.5f);
		}
		
		currentBees.RemoveRange(0, currentBees.Count);
	}
	
	/// <summary>
	/// Blocks input, counts the question and loads the next question's data before cleanup. That
	/// order matters, because SetupEnvironment in CleanLevel reads the new skill from the data
	/// manager.
	/// </summary>
	private void ChangeQuestion()
	{
		changingLevel = true;
		
		qusPlayedCount++;
		
		float delayTime = 3.0f;
		
		if(qusPlayedCount < questionLimit)
		{
			PD_DataManager.SharedInstance.LoadQuestionDataForLevel();
		}
		
		RunYesAnimationOnAllBees();
		
		Invoke("CleanLevel", delayTime);
		
		Debug.Log("Attempts: " + levelAttemptsCount + " -- CorrectAns: " + correctAnsCount);
	}
	#endregion
	
	#region Environment Setup
	/// <summary>
	/// A basket exists only when the question has extra pollens; its limit is that count, and it is
	/// placed at the right.
	/// </summary>
	private void CreateBasketWithHint(bool showHint)
	{
		int numExtraPollens = PD_DataManager.SharedInstance.numberOfExtraPollens;
		if(numExtraPollens > 0)
		{
			currentBasket = PD_Basket.CreateBasketWithPrefab("Basket");
			currentBasket.extraPollensLimit = numExtraPollens;
			currentBasket.gameObject.transform.position = new Vector3(460, -160, -350);
			if(showHint)
				currentBasket.ShowHint(numExtraPollens);
		}
	}
	
	private void CreateBasketForCurrentLevel(string skillName)
	{
		// Factors shows the extra-pollen hint on the basket, division shows none, and other skills
		// get no basket.
		if(skillName.Equals("factors"))
		{
			CreateBasketWithHint(true);
		}
		else if(skillName.Equals("division"))
		{
			CreateBasketWithHint(false);
		}
		
	}
	
	/// <summary>
	/// Creates the basket before the same-skill early return, so every question gets a fresh basket
	/// even when the scenery stays. CleanLevel has already removed the previous one.
	/// </summary>
	private void SetupEnvironment()
	{
		string newSkillName = PD_DataManager.SharedInstance.GetCurrentSkillEnviromentName();
		
		CreateBasketForCurrentLevel(newSkillName);
		
		// Don't Change environment for this question
		if(currentSkillName.Equals(newSkillName))
		{
			return;
		}
		
		currentSkillName = newSkillName;
		
		string bgFilename = null;
		string fgFilename = null;
		
		if(newSkillName.Equals("factors"))
		{
			bgFilename = "PollenDistribution/Sprites/pd_bg_factors";
			fgFilename = "PollenDistribution/Sprites/pd_blur_factors";
			
			currentPollenType = PD_Pollen.PollenType.PollenTypeB;
			currentBasketType = PD_Big_Bee.PD_Basket_Type.PD_Basket_TypeB;

			RU_Helper.UpdateScaleX(sprite_leaf.gameObject, 1);
			sprite_leaf.transform.position = POS_LEAF;
		}
		else if(newSkillName.Equals("division"))
		{			
			bgFilename = "PollenDistribution/Sprites/pd_bg_division";
			fgFilename = "PollenDistribution/Sprites/pd_blur_factors";
			
			currentPollenType = PD_Pollen.PollenType.PollenTypeB;
			currentBasketType = PD_Big_Bee.PD_Basket_Type.PD_Basket_TypeB;

			RU_Helper.UpdateScaleX(sprite_leaf.gameObject, 1);
			sprite_leaf.transform.position = POS_LEAF;
		}
		else if(newSkillName.Equals("multiples"))
		{			
			bgFilename = "PollenDistribution/Sprites/pd_bg_multiples";
			fgFilename = "PollenDistribution/Sprites/pd_blur_multiples";
			
			currentPollenType = PD_Pollen.PollenType.PollenTypeA;
			currentBasketType = PD_Big_Bee.PD_Basket_Type.PD_Basket_TypeA;

			RU_Helper.UpdateScaleX(sprite_leaf.gameObject, 1);
			sprite_leaf.transform.position = POS_LEAF;
		}
		else if(newSkillName.Equals("transition"))
		{			
			bgFilename = "PollenDistribution/Sprites/pd_bg_multiplication";
			fgFilename = "PollenDistribution/Sprites/pd_blur_multiplication";
			
			currentPollenType = PD_Pollen.PollenType.PollenTypeA;
			currentBasketType = PD_Big_Bee.PD_Basket_Type.PD_Basket_TypeA;

			RU_Helper.UpdateScaleX(sprite_leaf.gameObject, 1);
			sprite_leaf.transform.position = POS_LEAF;
		}
		else if(newSkillName.Equals("multiplication"))
		{
			bgFilename = "PollenDistribution/Sprites/pd_bg_multiplication";
			fgFilename = "PollenDistribution/Sprites/pd_blur_multiplication";

			currentPollenType = PD_Pollen.PollenType.PollenTypeA;
			currentBasketType = PD_Big_Bee.PD_Basket_Type.PD_Basket_TypeA;

			RU_Helper.UpdateScaleX(sprite_leaf.gameObject, 0.75f);
			RU_Helper.UpdateLocalX(sprite_leaf.gameObject, -204);
		}
		// An unknown skill name leaves both file names null: the textures stay as they are, while
		// currentSkillName is still updated above.
		if(bgFilename != null && fgFilename != null)
		{
			background.sprite_background.gameObject.setUVsToIdentity ();
			background.sprite_background.gameObject.SetTexture2D (bgFilename);
			
			sprite_fg.gameObject.setUVsToIdentity ();
			sprite_fg.gameObject.SetTexture2D (fgFilename);
		}
	}
	#endregion
	
	#region Idle Manager
	/// <summary>
	/// Plays the idle sound and requeues itself every 4 seconds until StopIdle1Sound cancels it.
	/// </summary>
	private void ScheduleIdle1Sound()
	{
		PD_SoundManager.SharedInstance.PlayIdle1Sound();
		Invoke("ScheduleIdle1Sound", 4);
	}
	
	private void StopIdle1Sound()
	{
		CancelInvoke("ScheduleIdle1Sound");
	}
	
	/// <summary>
	/// Restarts the 4 second wait from now, dropping any pending call first so two loops never run
	/// together.
	/// </summary>
	private void StopAndScheduleIdle1Sound()
	{
		StopIdle1Sound();
		Invoke("ScheduleIdle1Sound", 4);
	}
	#endregion
	
	#region Question Completion
	
	/// <summary>
	/// Uses the tray count when a tray exists, otherwise the sum over all plates.
	/// </summary>
	private int GetTotalPollensInPlates()
	{
		int totalPollens = 0;
		
		if(currentTray != null)
		{
			totalPollens = currentTray.pollenCount;
		}
		else
		{
			foreach(PD_Plate plate in currentPlates)
			{
				totalPollens += plate.pollenCount;
			}
		}
		
		return totalPollens;
	}

	/// <summary>
	/// Reached from the 5 second timer or from touching the tray or a bee while blinking. It
	/// unschedules first so it cannot run twice and so blinking stops. Correct scores (1,1) and
	/// changes the question, overfilled scores (1,0) and changes it, and anything else lets the
	/// round continue.
	/// </summary>
	private void CheckForQuestionCompletion()
	{
		Debug.Log("CheckForQuestionCompletion Called");
		
		UnScheduleCheckForQuestionCompletion();
		
		if(CalculateCorrectAttempt())
		{
			levelAttemptsCount++;
			correctAnsCount++;

			PD_DataManager.SharedInstance.computeResult(1, 1);
			PD_SoundManager.SharedInstance.PlayQuesCorrectSoundForSkill(currentSkillName);
			AGGameState.AnimateStarFromPosition(Vector3.zero);
			ChangeQuestion();	
		}
		else if(CalculateWrongAttempt())
		{
			levelAttemptsCount++;

			PD_DataManager.SharedInstance.computeResult(1, 0);
			ChangeQuestion();
		}
	}
	
	private void ScheduleCheckForQuestionCompletion()
	{
		// The flag makes repeated calls harmless while a check is already pending.
		if(!isQuesCompCheckScheduled)
		{
			isQuesCompCheckScheduled = true;
			Invoke(kMETHOD_CHECK_QUES_COMP, kTIME_QUES_COMPLETION);
			Debug.Log("ScheduleCheckForQuestionCompletion Called");
		}
	}
	
	private void UnScheduleCheckForQuestionCompletion()
	{
		if(isQuesCompCheckScheduled)
		{
			isQuesCompCheckScheduled = false;
			CancelInvoke(kMETHOD_CHECK_QUES_COMP);
			Debug.Log("UnScheduleCheckForQuestionCompletion Called");
		}
		
		// Blinking is started only together with a tray, so currentTray is expected to be set
		// whenever this flag is true.
		if(isBlinkStarted)
		{
			isBlinkStarted = false;
			currentTray.StopBlinkAnimation();
			
			foreach(PD_Bee bee in currentBees)
			{
				bee.StopBlinkAnimation();
			}
		}
	}
	
	/// <summary>
	/// Starts tray and bee blinking and the 5 second completion check once; repeated calls do
	/// nothing until UnScheduleCheckForQuestionCompletion resets the flag.
	/// </summary>
	private void StartBlinkAnimationForTrayAndBees()
	{
		if(!isBlinkStarted)
		{
			currentTray.StartBlinkAnimation();
			foreach(PD_Bee bee in currentBees)
			{
				bee.StartBlinkAnimation();
			}
			
			isBlinkStarted = true;
			ScheduleCheckForQuestionCompletion();
		}
	}
	
	/// <summary>
	/// Speaks a count by building a sound file name, e.g. a count of 7 plays
	/// "PollenDistribution/Sounds/PD_number_7". When the data manager asks for totals, the total is
	/// used; otherwise the given plate, then the tray, then the basket.
	/// </summary>
	private void PlaySoundForTotalOrPart(PD_Plate plate)
	{
		if(PD_DataManager.SharedInstance.ShouldCountTotal())
		{
			int count = 0;
			if(currentSkillName.Equals("transition"))
			{
				count = currentTray.pollenCount;
			}
			else
			{
				count = GetTotalPollensInPlates();
			}
			
			PD_SoundManager.SharedInstance.PlaySoundWithName("PollenDistribution/Sounds/PD_number_" + count.ToString());
		}
		else if(plate != null)
		{
			PD_SoundManager.SharedInstance.PlaySoundWithName("PollenDistribution/Sounds/PD_number_" + plate.pollenCount.ToString());
		}
		else if(currentTray != null)
		{
			PD_SoundManager.SharedInstance.PlaySoundWithName("PollenDistribution/Sounds/PD_number_" + currentTray.pollenCount.ToString());
		}
		else if(currentBasket != null)
		{
			PD_SoundManager.SharedInstance.PlaySoundWithName("PollenDistribution/Sounds/PD_number_" + currentBasket.pollenCount.ToString());
		}
	}
	#endregion
	
	#region Get Final Position
	/// <summary>
	/// Target for the tutorial hand: the tray for transition and multiplication. Other skills use
	/// the first plate below its quota, then the basket if every plate is full and the basket is
	/// below its extra count, and otherwise Vector3.zero.
	/// </summary>
	public Vector3 GetFinalPositionForHand()
	{
		int numPollensPerBee = PD_DataManager.SharedInstance.numberOfPollensPerBee;
		
		Vector3 finalPos = Vector3.zero;

		if(currentSkillName.Equals("transition"))
		{
			finalPos = currentTray.gameObject.transform.position;
		}
		else if(currentSkillName.Equals("multiplication"))
		{
			finalPos = currentTray.gameObject.transform.position;
		}
		else
		{
			// firstFound stays true only when no plate below the quota was found.
			bool firstFound = true;
			
			foreach(PD_Plate plate in currentPlates)
			{
				if(plate.pollenCount < numPollensPerBee)
				{
					finalPos = plate.gameObject.transform.position;
					firstFound = false;
					break;
				}
			}
			
			if(firstFound && currentBasket != null && 
			   currentBasket.pollenCount < PD_DataManager.SharedInstance.numberOfExtraPollens)
			{
				finalPos = currentBasket.gameObject.transform.position;
			}
		}		
		
		return finalPos;
	}
	#endregion
	
	#region Tutorial
	/// <summary>
	/// Queued 9 seconds after Start and after every finger up, and cancelled on each finger down,
	/// so the hand appears only after 9 seconds without a touch.
	/// </summary>
	public void StartTutorial()
	{
		currentHand.MoveToFinalPosition();
	}
	#endregion
	
	#region Animation methods
	#endregion
		
	#region Unity default methods
	private void Awake ()
	{
		// Set the game index for estimation analysis.
		AGGameState.currentGameIndex = (int)AGGameIndex.k_BeeWorld_ObjectBaseDivision;

		LoadSpriteSheets();
	}
	
	/// <summary>
	/// The lists must exist before the data manager setup and the hand creation. SetupEnvironment
	/// picks the skill before CreateBigBee runs half a second later, and the gesture handlers are
	/// attached last.
	/// </summary>
	private void Start ()
	{
		currentBees = new ArrayList();
		currentClumps = new ArrayList();
		currentPlates = new ArrayList();
		
		qusPlayedCount = 0;
		
		PD_AnimDataParser.SharedInstance.LoadPlistData();
		
		PD_DataManager.SharedInstance.SetupDataManager(this);
		PD_SoundManager.SharedInstance.SetMainLayer(this);

		CreateClumpsPositionArray();
		
		currentHand = PD_Hand.CreateHand("Hand");
		currentHand.mainLayer = this;
		
		SetupEnvironment();
		
		Invoke("StartTutorial", 9);
		Invoke("CreateBigBee", 0.5f);
		
		FingerGestures.OnFingerDragBegin += FG_OnDragBegin;
		FingerGestures.OnFingerDragMove += FG_OnDragMove;
		FingerGestures.OnFingerDragEnd += FG_OnDragEnd;
		FingerGestures.OnFingerTap += FG_OnFingerTap;
		
		FingerGestures.OnFingerDown += FG_OnFingerDown;

		FingerGestures.OnFingerUp += FG_OnFingerUp;
	}

	private void Update ()
	{
	}

	/// <summary>
	/// FingerGestures events are static, so the handlers are detached here to stop callbacks into
	/// this disabled layer, and the shared managers are destroyed with it.
	/// </summary>
	private void OnDisable()
	{
		FingerGestures.OnFingerDragBegin -= FG_OnDragBegin;
		FingerGestures.OnFingerDragMove -= FG_OnDragMove;
		FingerGestures.OnFingerDragEnd -= FG_OnDragEnd;
		
		FingerGestures.OnFingerTap -= FG_OnFingerTap;
		
		FingerGestures.OnFingerDown -= FG_OnFingerDown;
		FingerGestures.OnFingerUp -= FG_OnFingerUp;
		
		PD_AnimDataParser.SharedInstance.DestroySharedInstance();
		PD_DataManager.SharedInstance.DestroySharedInstance();
		PD_SoundManager.SharedInstance.DestroySharedInstance();
	}
	#endregion
	
	#region Handle Intersection
	/// <summary>
	/// The clump joins the plate and leaves the loose list before any check, so
	/// CalculateWrongAttempt sees whether loose clumps remain. The branches follow the plate count:
	/// below the quota, exactly at it, or above it.
	/// </summary>
	private void HandleClumpIntersectionWithPlate(PD_Plate plate)
	{
		currentClump.ScaleTo(0.7f, 0.7f);
		plate.AddClump(currentClump);
		currentClumps.Remove(currentClump);
		currentHand.StopHandAnimation();

		int numPollenPerBee = PD_DataManager.SharedInstance.numberOfPollensPerBee;
		
		// Below quota: a wrong attempt is only charged once no loose clumps remain; otherwise the
		// new count is spoken.
		if(plate.pollenCount < numPollenPerBee)
		{
			// Wrong Attempt
			plate.bee.RunTouch1Animation();

			if(CalculateWrongAttempt())
			{
				PD_DataManager.SharedInstance.UpdateData(1, 0);
				PD_SoundManager.SharedInstance.PlayWrongAttempSound();
			}
			else
			{
				PlaySoundForTotalOrPart(plate);
			}
		}
		else if(plate.pollenCount == numPollenPerBee)
		{
			// CORRECT ATTEMPT
			if(CalculateCorrectAttempt())
			{
				PD_DataManager.SharedInstance.computeResult(1, 1);
				PD_SoundManager.SharedInstance.PlayQuesCorrectSoundForSkill(currentSkillName);
				AGGameState.AnimateStarFromPosition(Vector3.zero);
				ChangeQuestion();
			}
			else if(CalculateWrongAttempt())
			{
				PD_DataManager.SharedInstance.UpdateData(1, 0);
				PD_SoundManager.SharedInstance.PlayWrongAttempSound();
			}
			else
			{
				PlaySoundForTotalOrPart(plate);
				plate.bee.RunTouch1Animation();
			}
		}
		else
		{
			// Wrong Attempt
			plate.bee.RunNoAnimation();
			PD_SoundManager.SharedInstance.PlayWrongAttempSound();
			if(CalculateWrongAttempt())
			{
				// Count as WA
				PD_DataManager.SharedInstance.UpdateData(1, 0);
			}
		}
	}
	
	/// <summary>
	/// For multiplication a correct tray does not finish the question at once; the tray blinks, and
	/// the answer is judged after 5 seconds or on a tap, so the player can still change it.
	/// </summary>
	private void HandleClumpIntersectionWithTray()
	{
		currentClump.ScaleTo(0.7f, 0.7f);
		currentTray.AddClump(currentClump);
		currentClumps.Remove(currentClump);
		
		currentHand.StopHandAnimation();
		
		if(CalculateCorrectAttempt())
		{
			if(currentSkillName.Equals("multiplication"))
			{
				// Don't play correct attempt before 5 seconds
				PlaySoundForTotalOrPart(null);
				StartBlinkAnimationForTrayAndBees();
			}
			else
			{
				PD_DataManager.SharedInstance.computeResult(1, 1);
				PD_SoundManager.SharedInstance.PlayQuesCorrectSoundForSkill(currentSkillName);
				AGGameState.AnimateStarFromPosition(Vector3.zero);
				
				ChangeQuestion();
			}
		}
		else
		{
			if(currentSkillName.Equals("multiplication"))
			{
				if(CalculateWrongAttempt())
				{
					// If Wrong attempt
					ScheduleCheckForQuestionCompletion();
					PlaySoundForTotalOrPart(null);
				}
				else
				{
					// If there is no wrong att
					PlaySoundForTotalOrPart(null);
				}
			}
			else
			{
				PlaySoundForTotalOrPart(null);
			}
		}
	}
	
	/// <summary>
	/// Same scoring as a plate drop, but without bee animations, since the basket has no bee.
	/// </summary>
	private void HandleClumpIntersectionWithBasket()
	{
		currentClump.ScaleTo(0.7f, 0.7f);
		currentBasket.AddClump(currentClump);
		currentClumps.Remove(currentClump);
		
		currentHand.StopHandAnimation();
		
		if(CalculateCorrectAttempt())
		{
			PD_DataManager.SharedInstance.computeResult(1, 1);
			PD_SoundManager.SharedInstance.PlayQuesCorrectSoundForSkill(currentSkillName);
			AGGameState.AnimateStarFromPosition(Vector3.zero);

			ChangeQuestion();
		}
		else if(CalculateWrongAttempt())
		{
			PD_DataManager.SharedInstance.UpdateData(1, 0);
			PD_SoundManager.SharedInstance.PlayWrongAttempSound();
		}
		else
		{
			PlaySoundForTotalOrPart(null);
		}
	}
	#endregion
	
	#region isTouchingClump/Plate/Tray methods
	/// <summary>
	/// Picks the object under the finger and matches it against the loose clumps; returns null when
	/// nothing or some other object is hit.
	/// </summary>
	private PD_Clump IsDragBeginOnClump(Vector2 fingerPos)
	{
		GameObject g = RU_Helper.PickObject(fingerPos);
		foreach(PD_Clump clump in currentClumps)
		{
			if(g == clump.gameObject)
			{
				return clump;
			}
		}
		
		return null;
	}
	
	private PD_Plate IsDragBeginOnPlate(Vector2 fingerPos)
	{
		GameObject g = RU_Helper.PickObject(fingerPos);
		foreach(PD_Plate plate in currentPlates)
		{
			if(g == plate.gameObject)
			{
				return plate;
			}
		}
		
		return null;
	}
	
	private bool IsDragBeginOnTray(Vector2 fingerPos)
	{
		if(currentTray != null)
		{
			GameObject g = RU_Helper.PickObject(fingerPos);
			if(g == currentTray.gameObject)
			{
				return true;
			}
		}
		
		return false;
	}
	
	private bool IsDragBeginOnBasket(Vector2 fingerPos)
	{
		if(currentBasket != null)
		{
			GameObject g = RU_Helper.PickObject(fingerPos);
			if(g == currentBasket.gameObject)
			{
				return true;
			}
		}
		
		return false;
	}
	
	private PD_Bee IsTapDoneOnBee(Vector2 fingerPos)
	{
		GameObject g = RU_Helper.PickObject(fingerPos);
		foreach(PD_Bee bee in currentBees)
		{
			if(g == bee.gameObject)
			{
				return bee;
			}
		}
		
		return null;
	}
	#endregion
	
	#region Start Clump Dragging
	
	/// <summary>
	/// A null clump, e.g. from an empty container, is ignored. Otherwise the popped clump gets its
	/// collider back so it can be picked again, becomes the dragged clump and rejoins the loose
	/// list.
	/// </summary>
	private void StartClumpDragging(PD_Clump clump, int fingerIndex)
	{
		if(clump != null)
		{
			isClumpPopped = true;
			
			clump.collider.enabled = true;
			clump.ScaleUp();
			currentClump = clump;
			dragFingerIndex = fingerIndex;

			currentClumps.Add(clump);
		}
	}
	#endregion
	
	#region Finger Input handler
	private void FG_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		// Any touch cancels the tutorial timer and the idle sound, even while the level is
		// changing.
		CancelInvoke("StartTutorial");
		
		PD_SoundManager.SharedInstance.UnScheduleIdleSound();
		
		if(changingLevel || dragFingerIndex != -1)
		{
			return;
		}

		PD_Plate plate = null;
		// The assignment in the condition sets currentClump even when nothing is hit, clearing it
		// to null.
		if((currentClump = IsDragBeginOnClump(fingerPos)) != null)
		{
			PD_SoundManager.SharedInstance.PlaySoundWithName("PollenDistribution/Sounds/PD_pollen_select");
			iTween.Stop(currentClump.gameObject);
			currentClump.ScaleUp();
			dragFingerIndex = fingerIndex;
		}
		else if((plate = IsDragBeginOnPlate(fingerPos)) != null)
		{
			// Get pollen from plate
			PD_Clump clump = plate.PopClump();
			StartClumpDragging(clump, fingerIndex);
		}
		else if(IsDragBeginOnTray(fingerPos))
		{
			// Get pollen from tray
			if(isBlinkStarted)
			{
				// A touch on the blinking tray submits the answer instead of taking a clump out.
				CheckForQuestionCompletion();
			}
			else
			{
				PD_Clump clump = currentTray.PopClump();
				StartClumpDragging(clump, fingerIndex);
			}
		}
		else if(IsDragBeginOnBasket(fingerPos))
		{
			// Get pollen from basket
			PD_Clump clump = currentBasket.PopClump();
			StartClumpDragging(clump, fingerIndex);
		}
		
		// Any touch also cancels a pending check and the blinking;
		// CheckAndScheduleMultiplicationTimer in finger up sets them again.
		UnScheduleCheckForQuestionCompletion();
	}

	/// <summary>
	/// Releases of fingers that are not dragging only re-run the multiplication timer check. A
	/// dragged clump is tested against plate, tray and basket in that order, and the first hit
	/// wins.
	/// </summary>
	private void FG_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{		
		PD_SoundManager.SharedInstance.ScheduelIdleSound();
		
		if(dragFingerIndex == -1 || fingerIndex != dragFingerIndex)
		{
			CheckAndScheduleMultiplicationTimer();
			return;
		}
		
		PD_Plate plate = null;
		if((plate = CheckClumpIntersectionWithPlate(currentClump)) != null)
		{
			HandleClumpIntersectionWithPlate(plate);
		}
		else if(CheckClumpIntersectionWithTray(currentClump))
		{
			HandleClumpIntersectionWithTray();
		}
		else if(CheckClumpIntersectionWithBasket(currentClump))
		{
			HandleClumpIntersectionWithBasket();
		}
		else
		{			
			// The clump was taken from a container and dropped elsewhere.
			if(isClumpPopped)
			{				
				Debug.Log("Sound_Intro1 being played");

				PD_SoundManager.SharedInstance.PlaySoundWithName("PollenDistribution/Sounds/pollen_math_intro_1");
				
				isClumpPopped = false;
				
				// Taking a clump out can itself leave the counts correct, so other skills re-check
				// here.
				if(!currentSkillName.Equals("multiplication") && CalculateCorrectAttempt())
				{
					PD_DataManager.SharedInstance.computeResult(1, 1);

					PD_SoundManager.SharedInstance.PlayQuesCorrectSoundForSkill(currentSkillName);
						
					AGGameState.AnimateStarFromPosition(Vector3.zero);
					ChangeQuestion();
				}
			}

			// Restores the normal size of the clump.
			currentClump.ScaleTo(1f, 1f);
			// Move clump to new random location
			if(currentSkillName.Equals("multiplication"))
			{
				Vector3 pos = (Vector3)clumpPositions[UnityEngine.Random.Range(0, clumpPositions.Count)];
				iTween.MoveTo(currentClump.gameObject, iTween.Hash("position", pos, "time", 1.0f,
				                                                   "easetype", iTween.EaseType.linear, 
				                                                   "oncompletetarget", currentClump.gameObject, 
				                                                   "oncomplete", "StartWaveAnimation"));
			}
			else
			{
				// Outside multiplication the clump wanders from where it was dropped.
				currentClump.StartRandomMovement();
			}
		}
		
		CheckAndScheduleMultiplicationTimer();
		
		Invoke("StartTutorial", 9);
		
		// Clears the drag state so that the next finger down can pick a clump.
		currentClump = null;
		dragFingerIndex = -1;
	}
	
	/// <summary>
	/// Only applies to multiplication while a tray exists. A correct tray starts blinking and the
	/// check; an overfilled tray only queues the 5 second check.
	/// </summary>
	private void CheckAndScheduleMultiplicationTimer()
	{
		if(currentSkillName.Equals("multiplication") && currentTray != null)
		{
			if(CalculateCorrectAttempt())
			{
				StartBlinkAnimationForTrayAndBees();
			}
			else if(CalculateWrongAttempt())
			{
				ScheduleCheckForQuestionCompletion();
			}
		}
	}

	private void FG_OnDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		if(changingLevel)
		{
			return;
		}
	}
	
	private void FG_OnDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if(dragFingerIndex == -1 || fingerIndex != dragFingerIndex)
		{
			return;
		}
		
		// The clump keeps its own z so it stays at its depth while following the finger.
		Vector3 pos = RU_Helper.GetWorldPos(fingerPos);
		currentClump.transform.position = new Vector3(pos.x, pos.y, currentClump.transform.position.z);
	}
	#endregion
	
	#region Check Clump Intersection
	/// <summary>
	/// Compares the positions in the x-y plane (both z forced to 100) against half the width of the
	/// plate's collider, e.g. with a half-width of 80 a clump 60 away is a hit. It reads
	/// currentClump rather than the parameter.
	/// </summary>
	private PD_Plate CheckClumpIntersectionWithPlate(PD_Clump clump)
	{
		foreach(PD_Plate plate in currentPlates)
		{
			Vector3 plateWorldPos = plate.gameObject.transform.position;
			Vector3 clumpWorldPos = currentClump.gameObject.transform.position;
			
			float dist, rad;
			
			plateWorldPos.z = 100;
			clumpWorldPos.z = 100;
			
			dist = Vector3.Distance(plateWorldPos, clumpWorldPos);
			rad = plate.gameObject.collider.bounds.extents.x;

			if(dist <= rad)
			{
				return plate;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Same plane-distance test as for plates, using the tray collider's half-width.
	/// </summary>
	private bool CheckClumpIntersectionWithTray(PD_Clump clump)
	{
		if(currentTray != null)
		{
			Vector3 trayWorldPos = currentTray.gameObject.transform.position;
			Vector3 clumpWorldPos = currentClump.gameObject.transform.position;
			
			trayWorldPos.z = clumpWorldPos.z = 100;
			
			float dist = Vector3.Distance(trayWorldPos, clumpWorldPos);
			float rad = currentTray.gameObject.collider.bounds.extents.x;

			if(dist <= rad)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Same plane-distance test, using the basket collider's half-width.
	/// </summary>
	private bool CheckClumpIntersectionWithBasket(PD_Clump clump)
	{
		if(currentBasket != null)
		{
			Vector3 basketWorldPos = currentBasket.gameObject.transform.position;
			Vector3 clumpWorldPos = currentClump.gameObject.transform.position;
			
			basketWorldPos.z = clumpWorldPos.z = 100;
			
			float dist = Vector3.Distance(basketWorldPos, clumpWorldPos);
			float rad = currentBasket.gameObject.collider.bounds.extents.x;
			
			if(dist <= rad)
			{
				return true;
			}
		}
		
		return false;
	}
		
	#endregion
	
	#region Drag Move and drag end
	
	private void FG_OnDragEnd(int fingerIndex, Vector2 fingerPos)
	{
	}
	#endregion
	
	#region Tap event handler
	
	/// <summary>
	/// Taps are ignored during a drag or a level change. In multiplication a tap on a bee while
	/// blinking submits the answer; otherwise the bee just reacts.
	/// </summary>
	private void FG_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		if(dragFingerIndex != -1 || changingLevel)
		{
			return;
		}
		
		PD_Bee bee = null;
		if((bee = IsTapDoneOnBee(fingerPos)) != null)
		{
			if(currentSkillName.Equals("multiplication"))
			{
				if(isBlinkStarted)
				{
					CheckForQuestionCompletion();
				}
				else
				{
					PD_SoundManager.SharedInstance.PlayBeeTapSound();
					bee.RunTouch1Animation();
				}
			}
			else
			{
				bee.RunTouch1Animation();
			}
		}
	}
	
	#endregion
	
	#region Public Methods
	
	/// <summary>
	/// Bees must come before plates, because CreatePlates pairs each plate with currentBees at the
	/// same index.
	/// </summary>
	public void AddBeesAndPlates()
	{
		PD_SoundManager.SharedInstance.ScheduelIdleSound();

		CreateBees();
		CreatePlates();
	}
	
	/// <summary>
	/// Folds indices 10 to 19 back onto the ten spots, e.g. 13 becomes 3. The clump starts at the
	/// given big bee position, flies to the spot in 0.5 seconds, then starts its random movement.
	/// </summary>
	public void DropClump(int clumpNo, int pollens, Vector3 bigBeePos)
	{
		Vector3 pos = Vector3.zero;
		
		if(clumpNo >= 10)
		{
			clumpNo -= 10;
		}

		pos = (Vector3)clumpPositions[clumpNo];
		
		PD_Clump clump = PD_Clump.CreateClumpWithPollens(pollens, currentPollenType);
		clump.startPosition = pos;
		
		clump.transform.position = new Vector3(bigBeePos.x, bigBeePos.y, -380);
		
		iTween.MoveTo(clump.gameObject, iTween.Hash("position", pos, "time", 0.5f, 
		                                            "easetype",  iTween.EaseType.linear,
		                                            "oncompletetarget", clump.gameObject, 
		                                            "oncomplete", "StartRandomMovement"));
		
		currentClumps.Add(clump);
	}
	
	public void RemoveClumpFromClumpsArray(PD_Clump clump)
	{
		currentClumps.Remove(clump);
	}
	#endregion
}
