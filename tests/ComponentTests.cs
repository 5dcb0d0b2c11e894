/*
 * Exercises single game components: each case builds objects by hand or loads a registered scene,
 * advances the simulated loop with Run or Loop.Frame, and then checks transforms, colours, flags
 * and the clip names AudioSource.played has recorded. GameTest resets the loop, the preferences
 * file and the DataController before each case, so objects made in one case never reach the next.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ComponentTests : GameTest
{
	[Fact]
	public void CamerasFollowThePlayer()
	{
		// Registers the scenes so that LoadLevel(2) has one to build; that scene supplies the
		// Player-tagged object and the main camera checked below.
		Scenes.Register();
		Application.LoadLevel(2);
		Transform player = GameObject.FindGameObjectWithTag("Player").transform;
		CameraFollow3 behind = new GameObject("Chase").AddComponent<CameraFollow3>();
		behind.player = player;
		behind.offset = new Vector3(0f, 2f, -4f);
		// Moving the player 10 units along z after both cameras are set up makes them follow it
		// during the three seconds that are run.
		player.position += new Vector3(0f, 0f, 10f);
		Run(3f);
		// The scene's main camera is expected to settle at a fixed world offset of (0, 3, -6) from
		// the player, within 0.1.
		Assert.True((Camera.main.transform.position - (player.position + new Vector3(0f, 3f, -6f))).magnitude < 0.1f);
		// The added camera applies its offset in the player's local frame through TransformPoint,
		// and it ends up facing along world forward, with a dot product above 0.99.
		Assert.True((behind.transform.position - player.TransformPoint(0f, 2f, -4f)).magnitude < 0.1f);
		Assert.True(Vector3.Dot(behind.transform.forward, Vector3.forward) > 0.99f);
	}

	[Fact]
	public void ScoreTextRisesFadesAndGoes()
	{
		GameObject score = new GameObject("Score");
		TextMesh text = score.AddComponent<TextMesh>();
		score.AddComponent<ScoreTextScript>();
		Run(0.5f);
		// Halfway through its life the text is expected to be half faded and half a unit up;
		// precision 1 compares to one decimal place.
		Assert.Equal(0.5f, text.color.a, 1);
		Assert.Equal(0.5f, score.transform.position.y, 1);
		Run(0.6f);
		// By 1.1 s the object has been destroyed, and a destroyed UnityEngine.Object converts to
		// false.
		Assert.False(score);
	}

	[Fact]
	public void BlinkTogglesItsObject()
	{
		GameObject light = new GameObject("Light");
		new GameObject("Blink").AddComponent<Blink>().blinkingObject = light;
		// After 0.55 s the blinking target is expected to be switched off.
		Run(0.55f);
		Assert.False(light.activeSelf);
	}

	[Fact]
	public void StreetLightsDimAndLightTheSharedMaterial()
	{
		Material shared = new Material();
		GameObject lamp = new GameObject("Lamp");
		lamp.AddComponent<MeshRenderer>().sharedMaterial = shared;
		lamp.AddComponent<BlinkingLights>().isSplash = false;
		// Every alpha seen over 60 × 6 frames goes into a set. Comparing that set to {1, 0.1}
		// checks that the shared material jumps between two values and never shows anything in
		// between.
		HashSet<float> alphas = new HashSet<float>();
		for (int i = 0; i < 60 * 6; i++) {
			Loop.Frame();
			alphas.Add(shared.color.a);
		}
		Assert.Equal(new HashSet<float> { 1f, 0.1f }, alphas);
	}

	[Fact]
	public void SpaceReleasesTheRagdoll()
	{
		GameObject body = new GameObject("Ragdoll");
		Animator animator = body.AddComponent<Animator>();
		Rigidbody bone = new GameObject("Bone").AddComponent<Rigidbody>();
		bone.transform.parent = body.transform;
		body.AddComponent<RagdollScript>();
		// The first frame lets the ragdoll script make its child rigidbodies kinematic.
		Loop.Frame();
		Assert.True(bone.isKinematic);
		// Pressing Space on the next frame hands the bone to physics and turns the animator off.
		Input.PressKey(KeyCode.Space);
		Loop.Frame();
		Assert.False(bone.isKinematic);
		Assert.False(animator.enabled);
	}

	[Fact]
	public void CopynowCopiesItsTargetAndRemovesItself()
	{
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(1f, 2f, 3f);
		target.AddComponent<Animator>().applyRootMotion = true;
		target.AddComponent<Rigidbody>().drag = 3f;
		CapsuleCollider capsule = target.AddComponent<CapsuleCollider>();
		capsule.radius = 0.7f;
		capsule.enabled = false;
		target.AddComponent<Obstacle>();
		HumanController human = target.AddComponent<HumanController>();
		human.gtype = GenderType.Female;
		human.enabled = false;
		target.AddComponent<AnimatorRecorder>();
		target.AddComponent<Recorder>();

		// The copy starts with only an Animator. The Rigidbody, CapsuleCollider, Obstacle,
		// HumanController and both recorders found later are therefore added by Copynow, with
		// field values and enabled states taken from the target.
		GameObject copy = new GameObject("Copy");
		copy.AddComponent<Animator>();
		Copynow copier = copy.AddComponent<Copynow>();
		copier.target = target;
		copier.copy = true;
		Loop.Frame();
		Assert.True(copy.GetComponent<Animator>().applyRootMotion);
		Assert.Equal(new Vector3(1f, 2f, 3f), copy.transform.position);
		Assert.Equal(3f, copy.GetComponent<Rigidbody>().drag);
		Assert.Equal(0.7f, copy.GetComponent<CapsuleCollider>().radius);
		Assert.False(copy.GetComponent<CapsuleCollider>().enabled);
		Assert.Equal(GenderType.Female, copy.GetComponent<HumanController>().gtype);
		Assert.False(copy.GetComponent<HumanController>().enabled);
		Assert.NotNull(copy.GetComponent<Obstacle>());
		Assert.NotNull(copy.GetComponent<AnimatorRecorder>());
		Assert.NotNull(copy.GetComponent<Recorder>());
		// Copynow removes itself from the copy once the copying is done.
		Assert.Null(copy.GetComponent<Copynow>());
	}

	[Fact]
	public void HitsPlayTheHeadOrBodyTriggerAndTheCharactersVoice()
	{
		// CharIndex 1 makes the second entry of characterList the active character, and its
		// Animator is read below.
		PlayerPrefs.SetInt("CharIndex", 1);
		Scenes.Register();
		Application.LoadLevel(2);
		Loop.Frame();
		Characters.instance.Hit(true);
		Animator gwen = Characters.instance.GetCharacterObject().GetComponent<Animator>();
		Assert.True(gwen.GetBool("headhit"));
		Assert.False(gwen.GetBool("bodyhit"));
		// AudioSource.played keeps clip names in play order, so indices 1 and 2 below are the
		// first list entry's hit sound and footstep.
		Assert.Equal(new[] { "female4" }, AudioSource.played);
		CMController derek = Characters.instance.characterList[0].GetComponent<CMController>();
		derek.gameObject.SetActive(true);
		derek.Hit(false);
		Assert.True(derek.GetComponent<Animator>().GetBool("bodyhit"));
		Assert.Equal("Hit2", AudioSource.played[1]);
		derek.walkSound();
		Assert.StartsWith("footStep", AudioSource.played[2]);
	}
}
