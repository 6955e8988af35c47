/*
 * Runs the main menu. At Start it shows total cash and score, reports the menu screen to analytics
 * and clears the saved death flag. Its button handlers play the click sound and open panels,
 * popups or integration calls. Static fields carry the chosen mission mode, level and stars to
 * other scenes, and UIManager reads SelectedLevel for its analytics. Integration calls are skipped
 * whenever IntegrationManager.Instance is null.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class UIController : MonoBehaviour {


	public static int SelectedMissionMode = 1;
	public static int SelectedLevel = 1;
	public static int LevelStar =1;

	public Text totalCash;
	 public Text totalScore;
	public TweenPosition[] missionModeAnim;
	public GameObject storeUI;
	public GameObject freeCash;
	public GameObject moreGames;
	GameObject PopUpObj;
	LevelSelection levelSelection;
	SoundController soundController;

	void Start () {
		UpdateTotalCashUI();
		levelSelection = GameObject.FindObjectOfType<LevelSelection>();
		
		soundController = GameObject.FindObjectOfType<SoundController>();
		
		if(IntegrationManager.Instance != null){
			
			IntegrationManager.Instance.UpdateAnalytics("MainMenuScreen");
		}

		TotalScoreUIUpdate ();

		// Resetting this to 0 on reaching the menu ends the death that UIManager.GameOver saved,
		// so the next level starts with isPlayerDieOnce false.
		PlayerPrefs.SetInt("isPlayerDieOnce",0);

	}
	public void RemoveAds(string id){

		if(IntegrationManager.Instance != null)
			IntegrationManager.Instance.Purchase_NonConsumable(id);
	}
	
	void OnApplicationQuit(){
		// Saves the quit time as the binary form of DateTime.Now written as a string, since
		// PlayerPrefs holds only ints, floats and strings.
		PlayerPrefs.SetString("NowDate",DateTime.Now.ToBinary().ToString());
	}

	
	public void TotalScoreUIUpdate(){
		
		totalScore.text = Constants.GetTotalScore().ToString();
	}

	
	public void PressedMissionMode(int val){

		SelectedMissionMode = val;
		
		PlayTweenAnim(1);
		levelSelection.CheckToUpdateLevelsUnlock();

		soundController.ButtonSoundPlay();

		
		print("SelectedMissionMode "+ SelectedMissionMode);
	}



	public void ExitBtnClicked(){
		soundController.ButtonSoundPlay();
		if(IntegrationManager.Instance != null){
			IntegrationManager.Instance.ExitGamePanel();
		}
	}
	public void SettingBtnClicked(){

		soundController.ButtonSoundPlay();
		if(IntegrationManager.Instance != null){
			IntegrationManager.Instance.SettingsGamePanel();
		}
	}

	public void DailyBonusBtnClicked(){

		soundController.ButtonSoundPlay();
	}
	public void MoreGameBtnClicked(){

		soundController.ButtonSoundPlay();
		moreGames.SetActive(true);
	}
	public void FreeCashBtnClicked(){

		soundController.ButtonSoundPlay();
		// A popup is made only while PopUpObj is null, so clicks while this controller holds one
		// create nothing more.
		if(PopUpObj == null){
			PopUpShow(freeCash);
		}
	}
	public void StoreBtnClicked(){

		soundController.ButtonSoundPlay();
		if(PopUpObj == null){
			PopUpShow(storeUI);
		}
	}


	void PopUpShow(GameObject popUp){
		
		PopUpObj = Instantiate (popUp);
		// Passing false keeps the prefab's local position and scale under this object instead of
		// its world placement.
		PopUpObj.transform.SetParent(gameObject.transform,false);

	}


	
	public void PlayTweenAnim(int animMode){

		for(int i = 0; i < missionModeAnim.Length ; i++){
			
			// Mode 1 plays every mission tween backwards; any other value plays them forwards.
			if(animMode == 1)
				missionModeAnim[i].PlayReverse();
			else
				missionModeAnim[i].PlayForward();
		}
	}




	public void UpdateTotalCashUI(){
		
		totalCash.text = Constants.GetTotalCash().ToString();

	}

	
	


}
