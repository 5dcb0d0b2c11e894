using UnityEngine;
using System.Collections;

public class LoadMainMenu : MonoBehaviour
{
	GameObject cameraFade;
	bool tap;
	
	/// <summary>
	/// Fade overlay on layer 5, parented here so it goes away with this object.
	/// </summary>
	void Start (){
		// Fade in the scene
		cameraFade = iTween.CameraFadeAdd();
		cameraFade.transform.parent = transform;
		cameraFade.layer = 5;
		StartCoroutine(LoadMainMenuScene());
	}
	
	IEnumerator LoadMainMenuScene() {
		// Wait 5 seconds before it fades out the scene
		yield return new WaitForSeconds(5);
			iTween.CameraFadeTo(1f,1f);
		// Wait for a sec before loading the main menu
		yield return new WaitForSeconds(1);          
			// Loads build index 1 about 6 s after Start.
			Application.LoadLevel(1);
	}
}
