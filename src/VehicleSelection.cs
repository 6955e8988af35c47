/*
 * Runs the vehicle selection screen. Counter is the shown vehicle and indexes vehicleList,
 * vehicleBodyList, StatsList and vehiclePriceList together, so those arrays must line up. Every
 * change to Counter goes through ShowVehicle, which saves the choice and refreshes the stats, the
 * centre lock and the colour locks. Unlocks live in the PlayerPrefs keys Vehicle_i and Color_i,
 * where 0 or a missing key means locked. Buy buttons set up the PurchasingPopUp first; the
 * Purchase methods then spend the cash and unlock the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {
	enum AdsType{
		heyzap,unityAds,nul
	}
	public GameObject[] vehicleList;
	public GameObject[] vehicleBodyList;
	public Material[] vehicleMaterialList;
	[HideInInspector]
	public int Counter,ColorCounter;
	SoundController soundController;	
	public GameObject loadingPanel;
	public GameObject vehicleSelection_UI;

	public GameObject MsgPopUp,carsPanel,mainCam;
	public Text EnergyMsg;
	AdsType video_Via;
	
	public GameObject[] vehicle_LowerLockList;

	public GameObject[] ColorBtnList, ColorList;
	public GameObject vehicle_CenterLock,buyBtn,continueBtn;
	public Text vehicleBuy_txt;
	public GameObject[] StatsList;
	int[] vehiclePriceList = {5000,6000,7000,8000,10000};
	int[] colorPriceList = {1000,1500,2000,2500,3000};
	public GameObject purchasingPopUp;

	void OnEnable ()
	{
		// HideBanner only logs; it repeats every three seconds, starting one second after
		// enabling, until OnDisable cancels it.
		InvokeRepeating("HideBanner",1f,3f);
		EnergyMsg.text="You Don't have enough energy to play \n watch video to get energy";
		// The saved colour only tints the body and leaves the purchase index ColorCounter unchanged.
		int savedColor = PlayerPrefs.GetInt("SelectedVehicleColor",0);
		
		// Applies the saved colour to the current body each time the screen is enabled; the index
		// must lie within vehicleMaterialList.
		vehicleBodyList[Counter].GetComponent<MeshRenderer>().material=vehicleMaterialList[savedColor];
	}

	void OnDisable()
	{
		CancelInvoke("HideBanner");

	}

	void HideBanner()
	{
		Debug.Log("In hide banner vehicle");
	}
	
	void Awake(){

		// Awake runs before Start has created the unlock keys, so on a first run these lock
		// displays treat every vehicle as locked until Start repeats CenterLock and ColorEnable.
		ShowVehicle();
		CenterLock();
		ColorEnable();
		StatsShow();
		soundController = GameObject.FindObjectOfType<SoundController>();
	}
	
	// Use this for initialization
	void Start ()	{

		InitVehicleLock();
		VehicleLowerLocksEnable();
		CenterLock();
		ColorEnable();
	}


	void InitVehicleLock(){

		// Only the very first run lacks Vehicle_0; it unlocks vehicle 0 and locks the rest, one
		// key per lower lock entry.
		if(!PlayerPrefs.HasKey("Vehicle_0")){


			for(int i = 0 ; i < vehicle_LowerLockList.Length; i++){

				if( i == 0 ){

				   PlayerPrefs.SetInt("Vehicle_"+i, 1);
				}
				else{
					 PlayerPrefs.SetInt("Vehicle_"+i, 0);
				}
			}
		}
	}

	void VehicleLowerLocksEnable(){
		
		for(int i = 0 ; i < vehicle_LowerLockList.Length; i++){

			// A missing key reads as 0, so a vehicle with no saved key shows its lock.
			if(PlayerPrefs.GetInt("Vehicle_"+i) == 0){
				vehicle_LowerLockList[i].SetActive(true);
			}
			else{
				vehicle_LowerLockList[i].SetActive(false);
			}
		}
	}

	public void ArrowBtnClicked(string arrowName){
		
		if(arrowName.Equals("Left")){
			
			// Wraps at the ends: with five vehicles, Left from 0 sets 5 and decrements to 4, and
			// Right from 4 sets -1 and increments to 0.
			if(Counter == 0){
				Counter=vehicleList.Length;
			}
			Counter--;
			ShowVehicle();
		}
		else{
			
			if(Counter == vehicleList.Length-1){
				Counter=-1;
			}
			Counter++;
			ShowVehicle();
		}
		
		if(soundController != null){
			soundController.ButtonSoundPlay();
		}
	}
	
	private void ShowVehicle(){
	
		// Hides every vehicle first so that only the Counter entry stays active.
		for(int i=0;i<vehicleList.Length;i++){
			vehicleList[i].SetActive(false);
		}
		
		vehicleList[Counter].SetActive(true);
		SetSelectedVehicle(Counter);
		StatsShow();
		CenterLock();
		ColorEnable();
	}
	public void ColorClicked(int index){
	//Materails Changer 

			vehicleBodyList[Counter].GetComponent<MeshRenderer>().material=vehicleMaterialList[index];
		
			if(soundController != null){
				soundController.ButtonSoundPlay();
			}
			 SetSelectedVehicleColor(index);

			// Indices 0 to 4 are passed on to Material_changer unchanged; any other index only
			// swaps the material and saves it.
			if(index == 0){
			vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(0);
		     
		    }
		    else if(index == 1){
			vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(1);
		      
		    }
		    else if(index == 2){
			vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(2);
		       }
		     else if(index == 3){
			vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(3);
		      
		     }
		      else if(index == 4){
			  vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(4);
		     }
	}

	public void DirectVehicleShow(int index){
	
	
		// index must lie within vehicleList and the arrays aligned with it.
		Counter = index;
		ShowVehicle();
		
		if(soundController != null){
			soundController.ButtonSoundPlay();
		}
	}

	private void StatsShow(){

		for(int i=0;i<StatsList.Length;i++){
			StatsList[i].SetActive(false);
		}
		
		StatsList[Counter].SetActive(true);
	}

	
	
	public void ContinueBtnClicked(){
		
		if(soundController != null){
			soundController.ButtonSoundPlay();
		}
		int val = 0;
		// With unlimited energy the threshold drops below any energy, so the player always goes on
		// and nothing is spent. Otherwise each run costs 1, e.g. 3 becomes 2, and 0 is refused.
		if(PlayerPrefs.GetInt("UnlimitedEnergy") == 1){
			val = -1;
		}
		if(PlayerPrefs.GetFloat("Energy") > val ){
			
			if(PlayerPrefs.GetInt("UnlimitedEnergy") != 1){
		        PlayerPrefs.SetFloat("Energy", PlayerPrefs.GetFloat("Energy") - 1);
			}
			// Success swaps to the loading panel; failure hides the cars panel and shows the
			// energy message.
			loadingPanel.SetActive(true);
			vehicleSelection_UI.SetActive(false);
		}
		else{
			carsPanel.SetActive(false);
			MsgPopUp.SetActive(true);
		}
	print("CurrEnergy Reduce Time "+PlayerPrefs.GetFloat("Energy"));
	}


	public void WatchVideoGetEnergy(){
		
		if(soundController != null){
			soundController.ButtonSoundPlay();
		}
		print("video_Via "+video_Via);
		
	}
	
	public void BackBtnPopUp(){
		
		if(soundController != null){
			soundController.ButtonSoundPlay();
		}
		
		MsgPopUp.SetActive(false);
		carsPanel.SetActive(true);
	}
	
	public void BackBtnClicked(){
		
		if(soundController != null){
			soundController.ButtonSoundPlay();
		}
		
		vehicleSelection_UI.SetActive(false);
		mainCam.SetActive(true);
	}


	public void ColorBuyBtnClicked(int index){
	
		ColorCounter = index;

		// Only flags affordability for the popup and spends nothing. For example, colour 2 costs
		// 2000, so a balance of 2500 sets isPurchase true.
		if(Constants.GetTotalCash() >= colorPriceList[index]){
	
			purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = true;
			print("buy success");
		}
		else{
			purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = false;
			print("not buy");
		}
		
		purchasingPopUp.SetActive(true);
		
		// false marks a colour purchase; vehicleBuyBtnClicked sets true for a vehicle.
		purchasingPopUp.GetComponent<PurchasingPopUp>().PurchasingType = false;

	}
	
	public void vehicleBuyBtnClicked(){

		if(Constants.GetTotalCash() >= vehiclePriceList[Counter]){
			purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = true;
		}
		else{
			purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = false;
		}
		
		purchasingPopUp.SetActive(true);
		
		purchasingPopUp.GetComponent<PurchasingPopUp>().PurchasingType = true;
	}
	
	
	public void UnlimitedEnergyClicked(){
	
		if(soundController != null){
			soundController.ButtonSoundPlay();
		}
	}

	public void SetSelectedVehicle(int index){
		
		
		PlayerPrefs.SetInt("SelectedVehicle", index);
	}


	public void SetSelectedVehicleColor(int index){
	
		
		
		PlayerPrefs.SetInt("SelectedVehicleColor", index);
	}

	
	public void MaterialTexturesChange(int index){
		
		
		PlayerPrefs.SetInt("MaterialTexturesChange",index);
	}


	public void PurchaseActiveVehicle(){
	
		// Unlocks and charges for the shown vehicle, e.g. Counter 1 costs 6000, then refreshes
		// both lock displays.
		PlayerPrefs.SetInt("Vehicle_"+ Counter,1);
		Constants.ConsumeTotalCash(vehiclePriceList[Counter]);
		CenterLock();
		VehicleLowerLocksEnable();
	}

	
	public void PurchaseActiveColor(){
		
		// Uses the ColorCounter saved by ColorBuyBtnClicked, so that call must come first.
		PlayerPrefs.SetInt("Color_"+ ColorCounter,1);
		Constants.ConsumeTotalCash(colorPriceList[ColorCounter]);
		ColorEnable();
	}

	private void ColorEnable(){
		
		for(int i = 0 ; i < ColorBtnList.Length; i++){

		// A missing Color_i key also reads 0, so every colour starts locked with its button
		// disabled, index 0 included.
		if(PlayerPrefs.GetInt("Color_"+i) == 0){
				ColorBtnList[i].SetActive(true);
				ColorList[i].GetComponent<Button>().interactable = false;
				}
			else{
					ColorBtnList[i].SetActive(false);
					ColorList[i].GetComponent<Button>().interactable = true;
				}
		}
	}



	private void CenterLock(){

		if(PlayerPrefs.GetInt("Vehicle_"+Counter) == 0){
			vehicle_CenterLock.SetActive(true);
			buyBtn.SetActive (true);
			continueBtn.GetComponent<Button> ().interactable = false;
		}
		else{
			vehicle_CenterLock.SetActive(false);
			buyBtn.SetActive(false);
			continueBtn.GetComponent<Button>().interactable = true;
		}


		// The price is shown whether or not the vehicle is already owned.
		vehicleBuy_txt.text = vehiclePriceList[Counter].ToString();

	}


	void VideoResultComplete(){
		// Makes the same panel swap as a successful continue, with no energy spent.
		loadingPanel.SetActive(true);
			vehicleSelection_UI.SetActive(false);
	}

}
