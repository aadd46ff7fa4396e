/*
 * Counts down the time allowed per car at 30 ticks per second, driven from Update;
 * getTheTimePerCar sets the limits. Each tick updates the countdown text and the progress sprite.
 * Once fewer than nine seconds remain, it shows the text in red and plays a warning a single time.
 * On expiry it plays a sound once and, two seconds later, asks the controller for the result and a
 * question restart.
 */
using UnityEngine;

public class CW_BC_Timer : MonoBehaviour {
	public TextMesh countDown;
	public int timeLimit;
	private int currentFrame;
	private int index, frameCount;
	private CW_BC_GameController gameCtrl;
	private CW_BC_TimerSprites timerSprites;
	private bool isWarningPlayed;
	private bool isTimerExpired;
	private int carTimeAllowed;
	int fps = 30;
	
	// Use this for initialization
	void Awake () {
		index = 0;
		frameCount = 0;
		fps = 30;
		countDown.gameObject.GetComponent<TextMesh>().text = "0";
        timerSprites = gameObject.GetComponent<CW_BC_TimerSprites>();
	}

	public void getTheTimePerCar(int timePerCar)
	{
		// Example: timePerCar 10 gives carTimeAllowed 20 seconds and timeLimit 600 ticks, while
		// the hidden text shows 10.
		carTimeAllowed = timePerCar * 2;
		timeLimit = carTimeAllowed * fps;
		countDown.gameObject.GetComponent<TextMesh>().text = "" + timePerCar;
		countDown.gameObject.renderer.enabled = false;
	}
	
	void loadLevelFromStart()
	{
		Debug.Log("TIME OUT-RESTART LEVEL");
		gameCtrl = Camera.main.camera.GetComponent<CW_BC_GameController>();
		gameCtrl.calculateResultForBumperCar();
		gameCtrl.restartQuestion();
	}
	
	void changeClockTime(int time)
	{
		gameCtrl = Camera.main.camera.GetComponent<CW_BC_GameController>();
		int num = int.Parse(countDown.gameObject.GetComponent<TextMesh>().text);
		
		if(time <= timeLimit)
		{
			// Whole seconds left, rounded down: at tick 330 of 600 this is 9, and the warning
			// first fires at tick 331, which gives 8.
			num = (timeLimit - time) / fps;
			countDown.gameObject.GetComponent<TextMesh>().text = "" + num;
			if(num < 9 && !isWarningPlayed)
			{
				countDown.gameObject.renderer.enabled = true;
				countDown.color = Color.red;
				gameCtrl.playBumperTimeLeft();
				isWarningPlayed = true;
			}
			
			// With 20 seconds allowed and 8 left, progress is 12/20 = 0.6.
			float progressVal = (float)(carTimeAllowed-num) / (float)carTimeAllowed;
			timerSprites.SetProgress(progressVal);
		}
		else
		{
			time = 0;
			index = 0;
			if(!isTimerExpired)
			{
				gameCtrl.playBumperFinalNotAllEarned();
				isTimerExpired = true;
				// isTimerExpired keeps later ticks from repeating the sound or scheduling the
				// restart again.
				Invoke("loadLevelFromStart", 2.0f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Time.time becomes a 30 Hz tick index. At most one tick is counted per Update, so
		// frameCount falls behind real time when frames take longer than 1/30 second.
		index = (int)(Time.time * fps);
		if(index > currentFrame)
		{
			currentFrame = index;
			changeClockTime(frameCount);
			frameCount++;
		}
	}

}
