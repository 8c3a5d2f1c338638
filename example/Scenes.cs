// The host's scenes and prefabs, built in code (no scene files); art is blank placeholders.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		LayerMask.SetLayerName(0, "Default");
		LayerMask.SetLayerName(8, "Ground");
		LayerMask.SetLayerName(9, "GameSet");
		Prefabs.Make();
		Engine.RegisterScene("intro", Intro);
		Engine.RegisterScene("menu", () => { Camera(); MenuScene.Build(); });
		Engine.RegisterScene("game", GameScene.Build);
	}

	static void Intro()
	{
		Camera();
		var intro = new GameObject("Intro").AddComponent<Intro>();
		intro.IntroTexture = new Texture2D("IntroSplash");
	}

	static void Camera()
	{
		var camera = new GameObject("Main Camera").AddComponent<UnityEngine.Camera>();
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
	}
}
