using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records the run: starts and stops every registered AnimatorRecorder together.
/// </summary>
public class RecordManager : MonoSingleton<RecordManager>
{
	public bool isRecording;
	public bool isPlaying;
	/// <summary>
	/// Playback steps forward at 1 and backward at -1.
	/// </summary>
	public float direction = 1f;

	private List<AnimatorRecorder> _recorders = new List<AnimatorRecorder>();

	public void AddAnimatorRecorder (AnimatorRecorder recorder) {
		_recorders.Add(recorder);
	}

	public void StartRecording () {
		isRecording = true;
		foreach (AnimatorRecorder recorder in _recorders) {
			if (recorder != null) {
				recorder.StartRecording();
			}
		}
	}

	public void StopRecording () {
		isRecording = false;
		foreach (AnimatorRecorder recorder in _recorders) {
			if (recorder != null) {
				recorder.StopRecording();
			}
		}
	}
}
