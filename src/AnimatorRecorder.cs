/*
 * Drives Unity's built-in Animator recorder for one character. Each instance registers with the
 * shared RecordManager in Start, and the manager then calls the recording and playback methods.
 * While the manager reports playing and the game is not paused, Update steps the playback time by
 * the frame time in the manager's direction. frameCount carries the playback position between
 * calls.
 */
using UnityEngine;

public class AnimatorRecorder : MonoBehaviour {
	
	private Animator animator;
	private RecordManager rManager;
	private RagdollHelper ragdollHelper;
    private GameManager _gameManager;
	public float frameCount;

	// Use this for initialization
	void Awake () {
		rManager = RecordManager.instance;
        _gameManager = GameManager.instance;
	}

	void Start () {
		animator = gameObject.GetComponent<Animator>();
		rManager.AddAnimatorRecorder(this);
	}
	
	// Update is called once per frame
	void Update () {
        if (_gameManager.isPaused)
        {
            return;
        }
        if (rManager.isPlaying){
			// Example: playbackTime 2.0, deltaTime 0.02 and direction -1 give 1.98. The checks
			// below then clamp the result between recorderStartTime and recorderStopTime.
			frameCount = animator.playbackTime + Time.deltaTime * rManager.direction;
			animator.applyRootMotion=true;
			if (frameCount <= animator.recorderStartTime){
				frameCount = animator.recorderStartTime;
			}
			if (frameCount >= animator.recorderStopTime){
				frameCount = animator.recorderStopTime;
			}
			animator.playbackTime = frameCount;
		}
	}

	public void StartRecording(){
		if (animator) {
			animator.speed=1;
			animator.StopPlayback();
			animator.StartRecording(1000);
            frameCount = 0;
        }
	}
	public void StopRecording() {
		if (animator) {
			animator.StopRecording();
            frameCount = animator.recorderStopTime;
        }

	}
	public void StartPlayBack() {
		if (animator) {
			animator.StartPlayback();
			animator.playbackTime = frameCount;
		}
	}
	public void StopPlayBack() {
		if (animator) {
			animator.playbackTime = frameCount;
		}
	}
	public void ResetPlayBack() {
		if (animator) {
			animator.StopPlayback();
			frameCount = 0;
		}	
	}
}
