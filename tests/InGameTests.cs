/*
 * Drives whole runs in the game levels. A three-second countdown holds the player, walkers and
 * cars; after that, recording starts, and collisions, pausing, the wall ending the run and the
 * recorders' playback are checked against the live objects. StartRun loads a level and switches
 * straight to IN_GAME, and PlaceAhead puts a named object a given distance in front of the player
 * along z to set up a hit.
 */
using UnityEngine;
using Xunit;

public class InGameTests : GameTest
{
	static void StartRun(int level)
	{
		Scenes.Register();
		Application.LoadLevel(level);
		Game.instance.ChangeState(GameStateType.IN_GAME);
	}

	static string Text(string path) { return Label<UILabel>(path).text; }

	[Fact]
	public void CountdownHoldsEverythingThenTheRunRecordsAndShowsTheDistance()
	{
		// Level 3 shows the tutorial panel at the start, while level 2, used by the other runs,
		// does not.
		StartRun(3);
		Assert.True(Find("CenterAnchor/TutorialPanel").activeSelf);
		Assert.False(Find("CenterAnchor/PausePanel").activeSelf);
		Assert.Equal("3", Text("CenterAnchor/LblCountDown"));
		Vector3 walker = Find("Walker1").transform.position, car = Find("Car").transform.position;
		Run(1.05f);
		Assert.Equal("2", Text("CenterAnchor/LblCountDown"));
		// At 2.95 s the countdown is still on: istart is set, nothing is recording, and the
		// player, walker and car have not moved.
		Run(1.9f);
		Assert.True(PController.instance.istart);
		Assert.False(RecordManager.instance.isRecording);
		Assert.Equal(walker, Find("Walker1").transform.position);
		Assert.Equal(car, Find("Car").transform.position);
		Assert.Equal(0f, PController.instance.transform.position.z);

		// By 3.05 s the countdown label is empty, istart is cleared, and both the manager and the
		// animators are recording.
		Run(0.1f);
		Assert.False(PController.instance.istart);
		Assert.Equal(string.Empty, Text("CenterAnchor/LblCountDown"));
		Assert.True(RecordManager.instance.isRecording);
		Assert.True(Find("Walker2").GetComponent<Animator>().recording);
		Run(3f);
		Assert.True(PController.instance.distance > 1f);
		Assert.Equal(string.Format("{0:0}m", PController.instance.distance), Text("TopRightAnchor/LblMeter"));
		Assert.NotEqual(walker, Find("Walker1").transform.position);
		Assert.NotEqual(car, Find("Car").transform.position);
	}

	[Fact]
	public void PauseHoldsTheRunAndItsButtonsResumeRestartRecalibrateAndLeave()
	{
		StartRun(2);
		Assert.False(Find("CenterAnchor/TutorialPanel").activeSelf);
		// Running 3.5 s puts the run past the countdown before pausing.
		Run(3.5f);
		Do("click BtnPause");
		Assert.True(Find("CenterAnchor/PausePanel").activeSelf);
		// Positions are read one frame after the pause click and must stay exactly the same for
		// the next second.
		Loop.Frame();
		Transform player = PController.instance.transform, walker = Find("Walker1").transform, car = Find("Car").transform;
		Vector3[] held = { player.position, walker.position, car.position };
		AnimatorRecorder recorder = walker.GetComponent<AnimatorRecorder>();
		// isPlaying is forced on to show that a paused recorder does not advance its frame count
		// even during playback.
		RecordManager.instance.isPlaying = true;
		float frame = recorder.frameCount;
		Run(1f);
		Assert.Equal(held, new[] { player.position, walker.position, car.position });
		Assert.Equal(frame, recorder.frameCount);
		RecordManager.instance.isPlaying = false;

		// The reading (0.6, 0, -0.8) has length 1. After recalibrating, FixAcceleration maps that
		// same reading to (0, 0, -1), so the held pose becomes the reference.
		Input.SetAcceleration(new Vector3(0.6f, 0f, -0.8f));
		Do("click BtnRecalibrate");
		Assert.True((AccelerometerCalibration.FixAcceleration(new Vector3(0.6f, 0f, -0.8f)) - new Vector3(0, 0, -1)).magnitude < 1e-4f);
		Do("click PausePanel/BtnResume");
		Assert.False(GameManager.instance.isPaused);
		Assert.False(Find("CenterAnchor/PausePanel").activeSelf);
		Run(0.5f);
		Assert.True(player.position.z > held[0].z);

		Do("click BtnPause");
		// Restart reloads the run: 1.1 s later it is unpaused and the countdown is back at 3.
		Do("click PausePanel/BtnRestart");
		Run(1.1f);
		Assert.False(GameManager.instance.isPaused);
		Assert.Equal("3", Text("CenterAnchor/LblCountDown"));
		Do("click BtnPause");
		// Menu leaves for level 1 with the main menu state.
		Do("click PausePanel/BtnMenu");
		Run(1.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(State<MainMenuState>());
	}

	static void PlaceAhead(string name, float distance)
	{
		Transform player = PController.instance.transform;
		Find(name).transform.position = player.position + new Vector3(0f, 0f, distance);
	}

	[Fact]
	public void AWalkerHitSlowsThePlayerAndTurnsTheWalkerIntoATriggerForAWhile()
	{
		StartRun(2);
		PlaceAhead("Walker1", 0.5f);
		// During the first second the countdown holds everything, so a walker half a unit ahead
		// neither turns into a trigger nor moves the player.
		Run(1f);
		GameObject walker = Find("Walker1");
		Assert.False(walker.collider.isTrigger);
		Assert.Equal(0f, PController.instance.transform.position.z);

		Run(2.1f);
		walker = Find("Walker2");
		// At 3.1 s the run is moving, and Walker2 is placed ahead for a real hit.
		PlaceAhead("Walker2", 0.5f);
		Run(0.05f);
		// A hit shows within 0.05 s in four places: the walker, the player's motion, the
		// character's animator and the played clips.
		Assert.True(walker.collider.isTrigger);
		Assert.True(walker.rigidbody.isKinematic);
		Assert.True(PController.instance.acceleration < 0.1f);
		Assert.True(PController.instance.rigidbody.velocity.z < 0f);
		Assert.True(Characters.instance.GetCharacterObject().GetComponent<Animator>().GetBool("bodyhit"));
		Assert.Contains("Hit2", AudioSource.played);
		Assert.Contains(AudioSource.played, clip => clip.StartsWith("female"));
		// The walker is still kinematic 0.65 s after the hit and is back to a solid, non-kinematic
		// body by 0.85 s; a second after that the acceleration is back at 1.
		Run(0.6f);
		Assert.True(walker.rigidbody.isKinematic);
		Run(0.2f);
		Assert.False(walker.collider.isTrigger);
		Assert.False(walker.rigidbody.isKinematic);
		Run(1f);
		Assert.Equal(1f, PController.instance.acceleration);
	}

	[Fact]
	public void AnObstacleSlowsThePlayerAndTheWallEndsTheRunOnce()
	{
		StartRun(2);
		Run(3.5f);
		PlaceAhead("Obstacle", 0.5f);
		Run(0.05f);
		Assert.True(PController.instance.acceleration < 0.1f);
		Assert.True(Characters.instance.GetCharacterObject().GetComponent<Animator>().GetBool("bodyhit"));

		// With the wall 0.8 ahead of the player, recording stops within 0.2 s.
		PlaceAhead("Wall", 0.8f);
		Run(0.2f);
		float distance = PController.instance.distance;
		Assert.False(RecordManager.instance.isRecording);
		// Calling Dead after the wall has stopped recording still leaves best distance, total
		// distance and play count at one run's worth.
		PController.instance.Dead();
		Assert.Equal(distance, DataController.instance.BestDistance);
		Assert.Equal(distance, DataController.instance.TotalDistance);
		Assert.Equal(1, DataController.instance.PlayCount);
		Run(1.1f);
		// 1.1 s later, level 4 holds the game-over state.
		Assert.Equal(4, Application.loadedLevel);
		Assert.NotNull(State<GameOverState>());
	}

	[Fact]
	public void WalkersTurnAwayAndSlowWhenBlockedAndHideWhenUnseen()
	{
		StartRun(2);
		Run(3.1f);
		HumanController walker = Find("Walker2").GetComponent<HumanController>();
		// The obstacle goes 1.2 units ahead of the walker and one unit up, in its path.
		Find("Obstacle").transform.position = walker.transform.position + walker.transform.forward * 1.2f + Vector3.up;
		Quaternion facing = walker.transform.rotation;
		Run(0.5f);
		Assert.True(walker.speed < walker.tempSpeed);
		Assert.NotEqual(facing, walker.transform.rotation);

		// With its renderer hidden, the walker is expected not to move at all.
		Find("Walker1").GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
		Vector3 unseen = Find("Walker1").transform.position;
		Run(0.5f);
		Assert.Equal(unseen, Find("Walker1").transform.position);
	}

	[Fact]
	public void CarsDriveNodeToNodeBrakeWhenBlockedAndRefillTheirNodes()
	{
		StartRun(2);
		// The wall and the obstacle are moved out of the way so the car drives freely; the
		// obstacle comes back later as the block.
		Find("Wall").SetActive(false);
		GameObject block = Find("Obstacle");
		block.SetActive(false);
		CarController car = Find("Car").GetComponent<CarController>();
		Run(3.1f);
		block.SetActive(true);
		block.transform.position = car.transform.position + new Vector3(0f, 0.7f, 3f);
		float speed = car.speed;
		Run(0.3f);
		// Within 0.3 s of the block appearing 3 units ahead, the car's speed has dropped.
		Assert.True(car.speed < speed);
		// Blocked for longer than it takes to brake from top speed: the car stops, it never backs up.
		for (int i = 0; i < 60 * 2; i++) {
			block.transform.position = car.transform.position + car.transform.forward * 3f + new Vector3(0f, 0.7f, 0f);
			Loop.Frame();
		}
		Assert.Equal(0f, car.speed);
		block.SetActive(false);
		// Out along the nodes, back to the first one when none are left, and out again once refilled.
		float[] turns = { 0f, float.MaxValue, 0f };
		int leg = 0;
		for (int i = 0; i < 60 * 30; i++) {
			Loop.Frame();
			float z = car.transform.position.z;
			// Leg 0 tracks the furthest z going out. Once z falls 5 below that, leg 1 tracks the
			// nearest z coming back, and once z rises 5 above that, leg 2 tracks the furthest
			// again. The 5-unit margin keeps small wobbles from counting as turns.
			if (leg == 1 ? z > turns[1] + 5f : leg < 2 && z < turns[leg] - 5f) leg++;
			turns[leg] = leg == 1 ? Mathf.Min(turns[1], z) : Mathf.Max(turns[leg], z);
		}
		Assert.Equal(2, leg);
		// The car goes out beyond 30, comes back under 15, then goes out again more than 10 past
		// the return point.
		Assert.True(turns[0] > 30f && turns[1] < 15f && turns[2] > turns[1] + 10f);

		// Stopping recording freezes the car where it is, yet the car keeps its current target
		// node.
		RecordManager.instance.StopRecording();
		Loop.Frame();
		Vector3 still = car.transform.position;
		Run(0.5f);
		Assert.Equal(still, car.transform.position);
		Assert.NotNull(car.currentTarget);
	}

	[Fact]
	public void RecordersRecordWithTheManagerAndPlayBackWithinTheRecording()
	{
		StartRun(2);
		// Running 5 s covers the 3 s countdown plus 2 s of recording, hence a stop time near 2 and
		// a frame count equal to it.
		Run(5f);
		AnimatorRecorder recorder = Find("Walker1").GetComponent<AnimatorRecorder>();
		Animator animator = recorder.GetComponent<Animator>();
		RecordManager.instance.StopRecording();
		Assert.False(animator.recording);
		Assert.Equal(2f, animator.recorderStopTime, 1);
		Assert.Equal(animator.recorderStopTime, recorder.frameCount);
		// Playback starts at the end of the recording.
		recorder.StartPlayBack();
		Assert.Equal(animator.recorderStopTime, animator.playbackTime);
		RecordManager.instance.isPlaying = true;
		// With direction -1, playback runs backwards: 0.5 s takes it to the stop time minus 0.5,
		// and 2 s more clamps it at 0. Run forwards for 3 s, it clamps at the stop time.
		RecordManager.instance.direction = -1f;
		Run(0.5f);
		Assert.Equal(animator.recorderStopTime - 0.5f, animator.playbackTime, 1);
		Run(2f);
		Assert.Equal(0f, animator.playbackTime);
		RecordManager.instance.direction = 1f;
		Run(3f);
		Assert.Equal(animator.recorderStopTime, animator.playbackTime);
	}
}
