/*
 * Drives the options screen. At Start it shows the saved music, sound and control choices as
 * button and checkbox sprites. Each click then flips the choice, writes it through Constants,
 * swaps the sprite and plays the click sound. The SoundController is looked up after setBtns,
 * which does not use it, and before any click handler, all of which do. For music and sound, this
 * code writes 0 when turning a setting on and 1 when turning it off.
 */
using UnityEngine;
using UnityEngine.UI;
public class OptionsUIController : MonoBehaviour {

	public Sprite btnOn_Img;
	public Sprite btnOff_Img;
	public Image music_Img;
	public Image sound_Img;
	SoundController soundController;


	public Sprite checkboxOn;
	public Sprite checkboxOff;
	public Image tilt_Img;
	public Image button_Img;
	
	void Start () {
		setBtns();
		soundController = GameObject.FindObjectOfType<SoundController>();
		VehicleControlsUpdateUI();
	}
	private void setBtns(){
		
		// On first run the key is missing, so it is created as 0 and shown as on; later runs ask
		// Constants instead.
		if(!PlayerPrefs.HasKey("music") ) {
			
			PlayerPrefs.SetInt("music",0);
			music_Img.sprite = btnOn_Img;
		}
		else
		 if(Constants.isMusicOn()){
			music_Img.sprite = btnOn_Img;
		} else {
			music_Img.sprite = btnOff_Img;
		}
		
		
		if(!PlayerPrefs.HasKey("sound")){
			PlayerPrefs.SetInt("sound",0);
			sound_Img.sprite = btnOn_Img;
		}
		
		else	
		if(Constants.isSoundOn()){
			sound_Img.sprite = btnOn_Img;
		} else {
			sound_Img.sprite = btnOff_Img;
		}
	}
	public void MusicClicked(){
	
		if(Constants.isMusicOn()){
			
		  music_Img.sprite = btnOff_Img;
		  Constants.setMusic(1);
		  soundController.StopMusicCheck();
		} else {
		   
		  music_Img.sprite = btnOn_Img;
		  Constants.setMusic(0);
		  soundController.MenuMusicPlay();
		}
		soundController.ButtonSoundPlay();
		
		
	}
	public void SoundClicked(){
		
		
		if(Constants.isSoundOn()){
		  sound_Img.sprite = btnOff_Img;
		  Constants.setSound(1);
		} else {
		  sound_Img.sprite = btnOn_Img;
		  Constants.setSound(0);
		}
		soundController.ButtonSoundPlay();
		
	}
	
	//back buttton
	
	public void BackPressed(){
		
		soundController.ButtonSoundPlay();
		
		Resources.UnloadUnusedAssets();
	}
	

	private void VehicleControlsUpdateUI(){
		
		if(Constants.GetVehicleControl() == "tilt"){
			tilt_Img.sprite = checkboxOn;
			button_Img.sprite = checkboxOff;
		}else{
			tilt_Img.sprite = checkboxOff;
			button_Img.sprite = checkboxOn;
		}
		
	}

	/// <summary>
	/// Any value other than "tilt" is stored as "buttons", so the two checkboxes always show
	/// opposite sprites.
	/// </summary>
	public void CheckBoxClicked(string val){
		
		if(val == "tilt"){
			
			tilt_Img.sprite = checkboxOn;
			button_Img.sprite = checkboxOff;
			
			Constants.SetVehicleControl("tilt");
		}else{
			tilt_Img.sprite = checkboxOff;
			button_Img.sprite = checkboxOn;

			Constants.SetVehicleControl("buttons");
		}
		
		soundController.ButtonSoundPlay();
	}
	
	
}
