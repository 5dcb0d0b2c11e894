using UnityEngine;

/// <summary>
/// The player. It holds still while istart holds the run, and walks forward by its acceleration
/// while the run records and is not paused.
/// </summary>
public class PController : MonoBehaviour
{
	public static PController instance;

	public bool istart = true;
	/// <summary>
	/// Forward speed gained per second. A collision zeroes it and it eases back over about a
	/// second.
	/// </summary>
	public float acceleration = 1f;
	public float distance;

	private float _startAcceleration;
	private Vector3 _startPosition;
	private bool _isDead;

	void Awake () {
		instance = this;
	}

	void Start () {
		_startAcceleration = acceleration;
		_startPosition = transform.position;
	}

	void FixedUpdate () {
		if (istart || GameManager.instance.isPaused || !RecordManager.instance.isRecording) {
			rigidbody.velocity = Vector3.zero;
			return;
		}
		acceleration = Mathf.MoveTowards(acceleration, _startAcceleration, _startAcceleration * Time.fixedDeltaTime);
		rigidbody.velocity += transform.forward * acceleration * Time.fixedDeltaTime;
		distance = Mathf.Max(distance, Vector3.Dot(transform.position - _startPosition, transform.forward));
	}

	/// <summary>
	/// Plays the hit on the active character: on the head when what it hit stands higher.
	/// </summary>
	public void ObstacleCollision (Collision col) {
		Characters.instance.Hit(col.transform.position.y > transform.position.y);
	}

	/// <summary>
	/// Ends the run once: stops recording, saves the run and loads the game over screen.
	/// </summary>
	public void Dead () {
		if (_isDead) {
			return;
		}
		_isDead = true;
		RecordManager.instance.StopRecording();
		DataController.instance.setBestDistance(distance);
		DataController.instance.setTotalDistance(distance);
		DataController.instance.SetPlayCount();
		TransitionManager.instance.LoadScene(SceneType.GAME_OVER, GameStateType.GAME_OVER, 1f, 1f);
	}
}
