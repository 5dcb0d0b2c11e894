using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes of the build, made in code with the few objects each holds: 0 splash, 1 menu, 2 game,
/// 3 tutorial, 4 game over, 5 slots (build index = SceneType + 1). Objects are built inactive and
/// woken together at the end, as a loaded scene is.
/// </summary>
public static class Scenes
{
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Register()
	{
		Application.sceneLoader = Load;
	}

	public static void Load(int index)
	{
		if (index == 0) Splash();
		else if (index == 1) Menu();
		else if (index == 2 || index == 3) Street();
		else Make("Main Camera", null, Vector3.zero).AddComponent<Camera>().tag = "MainCamera";
		foreach (GameObject root in roots) root.SetActive(true);
		roots.Clear();
	}

	static GameObject Make(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent == null) {
			go.SetActive(false);
			roots.Add(go);
		} else {
			go.transform.parent = parent;
		}
		go.transform.localPosition = localPosition;
		return go;
	}

	static void Splash()
	{
		Make("LoadMainMenu", null, Vector3.zero).AddComponent<LoadMainMenu>();
		Make("Logo", null, Vector3.zero).AddComponent<UI2DSprite>().gameObject.AddComponent<BlinkingLights>();
	}

	static void Menu()
	{
		// The menu scene holds the game's state machine, which starts the main menu.
		Game.instance.enabled = true;
		Vector3 spot = new Vector3(1.02f, 0.26f, 2.44f);
		GameObject cam = Make("Main Camera", null, new Vector3(-0.42f, 1.67f, -1.05f));
		cam.tag = "MainCamera";
		cam.transform.localRotation = Quaternion.Euler(-1.45f, 19.23f, 8f);
		cam.AddComponent<Camera>();
		CameraRotation rotation = cam.AddComponent<CameraRotation>();
		rotation.spotLight = Make("Spot Light", null, new Vector3(1f, 4f, 0f)).AddComponent<Light>().transform;
		rotation.target = Make("Light Target", null, spot).transform;
		rotation.preload = Make("Preload Camera", null, Vector3.zero).AddComponent<Camera>();
		rotation.preload.cullingMask = 1 << 18;
		Camera ngui = Make("UI Camera", null, new Vector3(0f, 0f, -1000f)).AddComponent<Camera>();
		ngui.cullingMask = 1 << 5;
		ngui.gameObject.AddComponent<UICamera>();
		UICamera.currentCamera = ngui;

		Trigger("EntranceTrigger", new Vector3(2f, 1f, 2.44f), new Vector3(0.4f, 2f, 3f));
		Trigger("ExitTrigger", new Vector3(-3.5f, 1f, 2f), new Vector3(2f, 2f, 12f));
		if (Characters.persistentInstance != null) return;

		// The stage characters wait at their base and walk in along -x to the spot in view.
		Transform entrance = Make("Entrance", null, spot).transform;
		entrance.localEulerAngles = new Vector3(0f, -167.986f, 0f);
		Transform exit = Make("Exit", null, new Vector3(-3f, 0.26f, 2.44f)).transform;
		exit.localEulerAngles = new Vector3(0f, -90f, 0f);
		Transform home = Make("Base", null, new Vector3(6f, 0.26f, 2.44f)).transform;
		home.localEulerAngles = exit.localEulerAngles;
		GameObject characters = Make("Characters", null, new Vector3(0f, 0f, 10f));
		characters.AddComponent<Characters>().onMenu = true;
		// The lives are kept with the stage characters, so they count down through every scene.
		characters.AddComponent<CharacterLife>();
		for (int i = 0; i < 4; i++) {
			GameObject c = Character("Character" + (i + 1), characters.transform, home.position - characters.transform.position, i % 2 == 1);
			c.transform.localEulerAngles = exit.localEulerAngles;
			CMController walker = c.GetComponent<CMController>();
			walker.baseTransform = home;
			walker.lookAtEntrance = entrance;
			walker.lookAtExit = exit;
		}
	}

	static void Trigger(string tag, Vector3 position, Vector3 size)
	{
		GameObject trigger = Make(tag, null, position);
		trigger.tag = tag;
		BoxCollider box = trigger.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
	}

	/// <summary>
	/// A character: Animator, body, Apparel with a few colours on its Head, Tops and Bottoms (layer
	/// 9, so a tap can find them) and CMController.
	/// </summary>
	static GameObject Character(string name, Transform parent, Vector3 localPosition, bool female)
	{
		GameObject c = Make(name, parent, localPosition);
		c.AddComponent<Animator>();
		c.AddComponent<Rigidbody>().drag = 10f;
		Body(c, 0.3f);
		Apparel apparel = c.AddComponent<Apparel>();
		apparel.colorPresets.AddRange(new[] { Color.white, Color.red, Color.green, Color.blue, Color.black });
		apparel.Head = Part(c, "Head", 1.6f, 0.3f);
		apparel.Body = Part(c, "Tops", 1.1f, 0.6f);
		apparel.LowerBody = Part(c, "Bottoms", 0.45f, 0.9f);
		c.AddComponent<CMController>().type = female ? GenderType.Female : GenderType.Male;
		return c;
	}

	static Renderer Part(GameObject character, string name, float height, float size)
	{
		GameObject part = Make(name, character.transform, new Vector3(0f, height, 0f));
		part.layer = 9;
		part.AddComponent<BoxCollider>().size = new Vector3(0.5f, size, 0.4f);
		return part.AddComponent<MeshRenderer>();
	}

	static void Body(GameObject go, float radius)
	{
		CapsuleCollider body = go.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0f, 0.9f, 0f);
		body.radius = radius;
		body.height = 1.8f;
	}

	/// <summary>
	/// The street, away from the menu's stage: the player walking +z, two walkers and a car on their
	/// path nodes, an obstacle and, further on, the wall that ends the run.
	/// </summary>
	static void Street()
	{
		GameObject player = Make("Player", null, new Vector3(50f, 0f, 0f));
		player.tag = "Player";
		player.layer = 8;
		player.AddComponent<Rigidbody>().drag = 0.5f;
		Body(player, 0.4f);
		player.AddComponent<PController>();
		player.AddComponent<PCollision>();
		GameObject characters = Make("Characters", player.transform, Vector3.zero);
		characters.AddComponent<Characters>();
		for (int i = 0; i < 4; i++) Character("Character" + (i + 1), characters.transform, Vector3.zero, i % 2 == 1).SetActive(false);

		for (int i = 0; i < 4; i++) {
			Make("HumanNode" + (i + 1), null, new Vector3(i % 2 == 0 ? 48f : 52f, 0f, 8f + 6f * i));
			Make("CarNodeB" + (i + 2), null, new Vector3(56f, 0f, 10f + 15f * i));
		}
		for (int i = 0; i < 2; i++) {
			GameObject walker = Make("Walker" + (i + 1), null, new Vector3(49f + 2f * i, 0f, 12f + 8f * i));
			walker.tag = "Enemy";
			walker.layer = 16;
			walker.AddComponent<Animator>();
			walker.AddComponent<Rigidbody>().drag = 5f;
			Body(walker, 0.3f);
			Make("Mesh", walker.transform, Vector3.zero).AddComponent<SkinnedMeshRenderer>();
			walker.AddComponent<AnimatorRecorder>();
			HumanController human = walker.AddComponent<HumanController>();
			human.type = AIType.Human;
			human.gtype = i == 0 ? GenderType.Male : GenderType.Female;
		}
		GameObject car = Make("Car", null, new Vector3(56f, 0f, 0f));
		car.layer = 15;
		car.AddComponent<Rigidbody>().isKinematic = true;
		car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4f);
		car.AddComponent<CarController>().type = AIType.Car;

		GameObject obstacle = Make("Obstacle", null, new Vector3(50f, 0.5f, 10f));
		obstacle.layer = 14;
		obstacle.AddComponent<BoxCollider>();
		GameObject wall = Make("Wall", null, new Vector3(50f, 1f, 30f));
		wall.layer = 17;
		wall.AddComponent<Rigidbody>().isKinematic = true;
		wall.AddComponent<BoxCollider>().size = new Vector3(10f, 2f, 1f);

		GameObject cam = Make("Main Camera", null, new Vector3(50f, 3f, -6f));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		CameraFollow2 follow = cam.AddComponent<CameraFollow2>();
		follow.player = player.transform;
		follow.offset = new Vector3(0f, 3f, -6f);
	}
}
