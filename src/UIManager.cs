/*
 * Runs the in-level HUD and the end-of-level panels. Start resets the time scale and per-level
 * statics, shows the first task message and counts a rate-us visit, and Update runs the optional
 * task countdown. GameOver, LevelComplete and GamePause each freeze time, show their panel, play a
 * sound when a SoundController was found and report to IntegrationManager when it exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
	public GameObject gameOver;
	public GameObject levelComplete;
	public GameObject pause;
	public GameObject controlSettings;
	
	public GameObject taskTimerPanel;
	public Text gameTotalTask_txt;

	public Text eachTaskTimer_txt;
	[HideInInspector]
	public bool istasktimerStart;
	float localtasktimer;
	LevelManager levelManager;
	/// <summary>
	/// Starts at -1 so the call from Start advances it to 0 and shows the first task message.
	/// </summary>
	int counterOfTaskDone = -1;
	SoundController soundController;
	public GameObject VehicleControlsPanel;
	public TweenPosition taskDesPanel;
	public Text msgTaskDoing;
	public GameObject crashedImg;
	string[] TaskDescriptionList = {"Hi,\n Car Painting Start",
							   		"Hi,\n Car Washing Start",
							   		"Hi,\n Car Suspension Start",
							   		"Hi,\n Car Oil Changing Start",
							   		"Hi,\n Car Engine Repair Start"
	};
	string[] TaskDescriptionList2 = {"Proceed to the Paint Booth",
							   		 "Proceed to the Wash and Vacuum Bay",
							   		 "Proceed to the Scissor Lift for Suspension Repair",
							   		 "Proceed to the Oil Change Bay",
							   		 "Proceed to the Engine Tuning Bay"
	};
	public GameObject Rate_us;
	bool isGameOver;
	public static bool isStarCollect;
	public static int RingCrossingCounter;
	public GameObject crashPopUp,mainCam,storeUI,vehiclesBtn;
	GameObject genPopUpObj;
	public static bool isPlayerDieOnce = false;


	
	void Awake () {
		levelManager = GameObject.FindObjectOfType<LevelManager>();
	}
	
	void Start () {
		
		// Reset because GameOver, LevelComplete and GamePause leave the global time scale at 0,
		// and it persists across scene loads.
		Time.timeScale = 1;

		UIGameTotalTask();
	
		soundController = GameObject.FindObjectOfType<SoundController>();
		
		// Only a 0 pref clears the static flag; with 1 it keeps the value the last GameOver left.
		if( PlayerPrefs.GetInt("isPlayerDieOnce") == 0 ){
			isPlayerDieOnce = false;
		}



		isStarCollect=false;
		RingCrossingCounter=0;
		
		InvokeRepeating("delay",1,3);


		InitRateUs();
	}

	void InitRateUs(){

		if(!PlayerPrefs.HasKey("rate_us_popUp")){

			PlayerPrefs.SetInt("rate_us_popUp", 0);
		}
		if(!PlayerPrefs.HasKey("rate_us_status")){

			PlayerPrefs.SetInt("rate_us_status", 0);
		}
		
		// Each Start adds one, so the first level load stores 1 and the second stores 2.
		PlayerPrefs.SetInt("rate_us_popUp", PlayerPrefs.GetInt("rate_us_popUp") + 1);

		print("pop up counter "+PlayerPrefs.GetInt("rate_us_popUp"));
	}
	
	void Update(){
		
		if(istasktimerStart){
			// Time.deltaTime is 0 while timeScale is 0, so the countdown halts during pause and
			// game over.
			localtasktimer -= Time.deltaTime;
			// The cast truncates, so 7.6 seconds left shows as 7.
			eachTaskTimer_txt.text = ""+(int)localtasktimer;
			if(localtasktimer <= 0){
				istasktimerStart = false;
				taskTimerPanel.SetActive(false);
			}
		}
	}

	

	public void Restart(){

		Application.LoadLevel(Application.loadedLevel);
		if(soundController != null){
			soundController.ButtonSoundPlay();
		}
	}
	public void Home(){
		
		Application.LoadLevel("MainMenu");
		
		if(soundController != null){
			soundController.ButtonSoundPlay();
		}
	
	}

	public void PopUpShow_TaskDesciptionPanel(int val,string des){
	
		if(val == 1){
		
			taskDesPanel.enabled = true;
			taskDesPanel.PlayForward();
			msgTaskDoing.text = des;
		}else{
			
			taskDesPanel.enabled = true;
			taskDesPanel.PlayReverse();
			msgTaskDoing.text = des;
		}
	}
	public void TaskTimerShow(){

		istasktimerStart = true;
	// A new duration is drawn only when the last one has run out, so a call mid-countdown keeps
	// the time left. The int overload of Random.Range excludes 10, giving 5 to 9 seconds.
	if(localtasktimer <= 0)
			localtasktimer = Random.Range(5,10);
		print("CounterOfTaskDone "+counterOfTaskDone);
		taskTimerPanel.SetActive (true);


	
	}
	
	public void SkipToContinueClick(){
		
		// The fee is 10 gold, and a balance of exactly 10 pays it.
		if(istasktimerStart && Constants.GetTotalCash() >= 10) {
			// Zeroing the timer lets the next Update finish the countdown and hide the panel.
			localtasktimer =0;
			Constants.ConsumeTotalCash(10);
		}
		else
		{
			print("popup show not enough cash");
		}
	}

	public void UIGameTotalTask(){

		counterOfTaskDone++;
		// Each call moves to the next of the five messages in the list.
		CurrentTaskMsg(TaskDescriptionList2[counterOfTaskDone]);

	}


	void CurrentTaskMsg(string val){
		
		print("index = "+counterOfTaskDone);

		gameTotalTask_txt.text = ""+val;
		gameTotalTask_txt.color = Color.white;
	}


	public void VideoPopUpDelay(){

		Invoke("WatchVideoPopUpShow",4);

	}


	public void WatchVideoPopUpShow(){

		crashPopUp.SetActive(true);

		vehiclesBtn.SetActive(false);
	}


	public void DelayPopUpShow(string val, float timeVal){
		// Calls the named method after timeVal seconds of scaled time, so it does not fire while
		// time is frozen.
		Invoke(val,timeVal);

		print("GameOver");
	
	}	
	void InstantiatePopUp(GameObject obj){

		GameObject popUpObj = Instantiate (obj);
		popUpObj.transform.SetParent(gameObject.transform,false);
	}
	
	public void GameOver(){

		// The flag makes only the first call act; later calls in the same level return at once.
		if(!isGameOver){
			isGameOver = true;
		}
		else{
			return;
		}

		Time.timeScale = 0;
		
		gameOver.SetActive (true);

		if(soundController != null){
			soundController.GameOverSound();
		}

		// Stored as 1 so a replayed level keeps the death until the main menu clears it.
		PlayerPrefs.SetInt("isPlayerDieOnce",1);

		isPlayerDieOnce = true;

		
		if(IntegrationManager.Instance != null){
			
			IntegrationManager.Instance.UpdateAnalytics("GameOverScreen");

			// Reports the failure with the level chosen on the main menu.
			IntegrationManager.Instance.UpdateAnalytics("GameOver","Failed",string.Empty,UIController.SelectedLevel);

			IntegrationManager.Instance.GameFailPanel();
		}
	}
	public void LevelComplete(){


		Time.timeScale = 0;
		
		levelComplete.SetActive (true);

		if(soundController != null){
			soundController.LevelCompleteSound();
		}

		if(IntegrationManager.Instance != null){
			IntegrationManager.Instance.UpdateAnalytics("LevelCompleteScreen");
			
			IntegrationManager.Instance.UpdateAnalytics("LevelComplete","Completed",string.Empty,UIController.SelectedLevel);

			IntegrationManager.Instance.GameCompletePanel();
		}
	}
	
	public void GamePause(){

		// The main camera object stays off while paused until MainCamStatus(true) turns it back
		// on.
		MainCamStatus(false);//unable main cam 
		Time.timeScale = 0;

		if(soundController != null){
			soundController.ButtonSoundPlay();
		}
	
		pause.SetActive (true);		

		if(IntegrationManager.Instance != null){
			IntegrationManager.Instance.UpdateAnalytics("PauseScreen");

			IntegrationManager.Instance.GamePausePanel();
		}
	}
	
	
	public void Rateus_Yes(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);

		// Status 1 records that the player agreed to rate; No and Later only hide the popup.
		PlayerPrefs.SetInt("rate_us_status", 1);
		Rate_us.SetActive(false);
	}
	public void Rateus_No(){

		Rate_us.SetActive(false);
	}
	public void Rateus_Later(){

		Rate_us.SetActive(false);
	}

	public void MainCamStatus(bool val){
		if(mainCam != null){
			mainCam.SetActive(val);
		}
		
	}

	
	void delay(){
	}
	

}
