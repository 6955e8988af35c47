/*
 * Handles a quit prompt: yes plays the click sound and quits, and no plays it and unloads unused
 * assets.
 */
using UnityEngine;

public class QuitUIController : MonoBehaviour {

	public AudioClip clickClip;
	SoundController soundController;

	
	void Start () {

		soundController = GameObject.FindObjectOfType<SoundController>();
	}
	
	public void YesPressed(){
		
		soundController.ButtonSoundPlay();
		
		Application.Quit();
	}
	public void NoPressed(){
		
		soundController.ButtonSoundPlay();
		Resources.UnloadUnusedAssets();
	}

	

}
