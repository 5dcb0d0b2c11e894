using UnityEngine;
using System.Collections;

/// <summary>
/// Changes scenes: fades the camera out, loads the scene, starts the state, fades back in.
/// </summary>
public class TransitionManager : MonoSingleton<TransitionManager>
{
	public void LoadScene (SceneType scene, GameStateType state, float fadeOut, float fadeIn) {
		StartCoroutine(DoLoadScene(scene, state, fadeOut, fadeIn));
	}

	IEnumerator DoLoadScene (SceneType scene, GameStateType state, float fadeOut, float fadeIn) {
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(1f, fadeOut);
		yield return new WaitForSeconds(fadeOut);
		// Build index 0 is the splash, so the scenes start at 1.
		Application.LoadLevel((int)scene + 1);
		Game.instance.ChangeState(state);
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(0f, fadeIn);
	}
}
