// The "game" scene, built in code with what the game's scripts look up or read. Blocks are one
// unit; the spawner's 15 columns span x -7.5 to 7.5 (centres -7 to 7) over a floor on Ground whose
// top is y -0.5, between walls on GameSet. Art is blank placeholders.
using UnityEngine;

public static class GameScene
{
	public static void Build()
	{
		int ground = LayerMask.NameToLayer("Ground"), gameSet = LayerMask.NameToLayer("GameSet");

		// The player's box reaches from its feet (0.9 below its transform) to 0.1 above it, so the
		// scripts' side probes, 0.3 below the box's half height, sit just above the feet.
		var player = new GameObject("Player_Obj", typeof(SpriteRenderer), typeof(Animator));
		player.transform.position = new Vector3(0, 0.4f, 0);
		// Gravity 5 x 9.81 makes the jump speed of 15 rise about two blocks.
		player.AddComponent<Rigidbody2D>().gravityScale = 5;
		var box = player.AddComponent<BoxCollider2D>();
		box.size = new Vector2(0.8f, 1);
		box.offset = new Vector2(0, -0.4f);
		var controller = player.AddComponent<PlayerController>();
		controller.ground = 1 << ground;
		controller.GameSet = 1 << gameSet;
		controller.groundHeightMarker = Child(player, "groundHeightMarker", -0.92f);
		controller.headHitMarker = Child(player, "headHitMarker", 0.05f);
		controller.ButtonLeft = new GUIStyle("ButtonLeft");
		controller.ButtonRight = new GUIStyle("ButtonRight");
		controller.ButtonJump = new GUIStyle("ButtonJump");
		controller.jumpsound = new AudioClip("jump");
		controller.gameover_sound = new AudioClip("game over");

		var camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 1.4f, -10);
		Follower(camera.gameObject, player).CamMode = true;

		var background = new GameObject("Background");
		background.AddComponent<SpriteRenderer>().sharedMaterial = new Material { name = "BackgroundFading" };
		Follower(background, player);
		var fading = background.AddComponent<BackgroundFading>();
		fading.fadingTextures = new[] { new Texture2D("Sky0"), new Texture2D("Sky1"), new Texture2D("Sky2") };
		fading.imageFadingDistance = 3;

		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.WindowStyle = new GUIStyle("WindowStyle");
		manager.LabelStyle = new GUIStyle("LabelStyle");
		manager.ButtonStyle = new GUIStyle("ButtonStyle");
		manager.ScoreDisplay = new GUIStyle("ScoreDisplay");
		manager.PauseButton = new GUIStyle("PauseButton");
		manager.PickupStyle = new GUIStyle("PickupStyle");
		manager.ScoreLine = new GUIStyle("ScoreLine");
		manager.HighScoreLine = new GUIStyle("HighScoreLine");

		// Drops start ten above the player and rise with it, never sinking.
		var spawn = (GameObject)Object.Instantiate(Prefabs.BlockSpawn, new Vector3(-7.5f, 10, 0), Quaternion.identity);
		spawn.name = "BlockSpawn";
		spawn.SetActive(true);
		Follow rise = Follower(spawn, player);
		rise.objectOffset = 10;
		rise.OnlyUp = true;
		rise.Dauerhaft = false;
		new GameObject("Blocks");
		new GameObject("Pickups");

		Prefabs.CharacterManager();
		new GameObject("Audio Source", typeof(AudioSource));
		new GameObject("Effect Source", typeof(AudioSource));

		Wall("Floor", ground, 0, -1, 17, 1);
		Wall("Left Wall", gameSet, -8, 0, 1, 2000);
		Wall("Right Wall", gameSet, 8, 0, 1, 2000);
	}

	static Transform Child(GameObject parent, string name, float y)
	{
		var child = new GameObject(name).transform;
		child.SetParent(parent.transform, false);
		child.localPosition = new Vector3(0, y, 0);
		return child;
	}

	static Follow Follower(GameObject go, GameObject target)
	{
		var follow = go.AddComponent<Follow>();
		follow.follow_obj = target;
		return follow;
	}

	static void Wall(string name, int layer, float x, float y, float width, float height)
	{
		var go = new GameObject(name);
		go.layer = layer;
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
	}
}
