// The prefabs that the menu and game scenes share, made once per run of the host, and the
// CharacterManager that each scene holds. Plain placeholder data; art is blank placeholders.
using UnityEngine;

public static class Prefabs
{
	/// <summary>
	/// These stay null until Make runs. Scenes.Register calls Make before any scene is loaded, and
	/// both the menu and the game read these fields.
	/// </summary>
	public static GameObject Pickup, BlockSpawn, Ghost;

	public static void Make()
	{
		// Ghost and Pickup are built before BlockSpawn, because the spawner's fields take both of
		// them.
		Ghost = Engine.BuildPrefab(() =>
		{
			var go = new GameObject("PlayerGhost", typeof(SpriteRenderer), typeof(Animator), typeof(NetworkView));
			go.AddComponent<Rigidbody2D>().gravityScale = 0;
			go.AddComponent<PlayerGhost>();
			return go;
		});
		Network.Prefabs["PlayerGhost"] = Ghost;
		Pickup = Engine.BuildPrefab(() =>
		{
			var go = new GameObject("Pickup", typeof(SpriteRenderer));
			var pickup = go.AddComponent<Pickup>();
			// This is a layer mask, not a layer index: Scenes.Register names layer 8 Ground before
			// Make runs, so the mask is 1 << 8 = 256.
			pickup.ground = 1 << LayerMask.NameToLayer("Ground");
			pickup.Pickups = new[]
			{
				PickupType("Coin", global::Pickup.Define.SpriteEffect.Coin, 1),
				PickupType("Shield", global::Pickup.Define.SpriteEffect.Schield, 1),
				PickupType("Jump Boost", global::Pickup.Define.SpriteEffect.JumpBoost, 3),
				PickupType("Speed Boost", global::Pickup.Define.SpriteEffect.SpeedBoost, 3),
			};
			return go;
		});
		GameObject single = Engine.BuildPrefab(() => Block("Block"));
		// The two parts sit at local x 0 and 1, one block apart, so this prefab fills the two
		// columns that breite 2 gives it below.
		GameObject several = Engine.BuildPrefab(() =>
		{
			var root = new GameObject("DoubleBlock");
			for (int i = 0; i < 2; i++)
			{
				GameObject part = Block("Part" + i);
				// During the build every position is zero, so keeping the world position still
				// puts Part1 at x 1 under the root.
				part.transform.SetParent(root.transform);
				part.transform.localPosition = new Vector3(i, 0, 0);
			}
			return root;
		});
		BlockSpawn = Engine.BuildPrefab(() =>
		{
			var go = new GameObject("BlockSpawn", typeof(NetworkView));
			var spawn = go.AddComponent<WallSpawn>();
			// Each breite matches how many one-unit blocks its prefab holds: 1 for Block, 2 for
			// DoubleBlock.
			spawn.BlockTypes = new[] { new FallBlock { brickobj = single, breite = 1 }, new FallBlock { brickobj = several, breite = 2 } };
			spawn.Pickup = Pickup;
			spawn.PlayerGhost = Ghost;
			spawn.colors = new[] { Color.red, Color.green, Color.blue, Color.yellow };
			spawn.blocks = new[]
			{
				Style("Stone", 0, true),
				Style("Wood", 30, false),
				Style("Gold", 80, true, Color.yellow, new Color(1, 0.8f, 0)),
			};
			return go;
		});
	}

	static Pickup.Define PickupType(string name, Pickup.Define.SpriteEffect effect, int maxLevel)
	{
		return new Pickup.Define { PickupName = name, spriteEffect = effect, max_pickup_level = maxLevel, PickupSprite = Sprite.Create(name), pickupSound = new AudioClip(name + " sound") };
	}

	static GameObject Block(string name)
	{
		var go = new GameObject(name, typeof(SpriteRenderer), typeof(BoxCollider2D));
		go.AddComponent<BlockGravity>();
		return go;
	}

	static WallSpawn.BlockDefine Style(string name, int costs, bool useColor, params Color[] colors)
	{
		return new WallSpawn.BlockDefine { name = name, costs = costs, useColor = useColor, colors = colors, shopImage = Sprite.Create(name + " shop"), sprite = Sprite.Create(name) };
	}

	/// <summary>The scene's CharacterManager: four characters, the first free, the last not for sale.</summary>
	public static Characters CharacterManager()
	{
		var characters = new GameObject("CharacterManager").AddComponent<Characters>();
		// Costs rise 0, 50, 100, 500. Only Doctor has unlockable false.
		characters.AllCharacters = new[]
		{
			Character("Runner", 0, true), Character("Ninja", 50, true), Character("Robot", 100, true), Character("Doctor", 500, false),
		};
		return characters;
	}

	static Characters.CharacterDefine Character(string name, int costs, bool unlockable)
	{
		return new Characters.CharacterDefine
		{
			CharacterName = name, Costs = costs, unlockable = unlockable, ShopSprite = Sprite.Create(name),
			PlayerSpecificMusic = new AudioClip(name + " music"), walkanim = new AnimationClip(name + "_walk"),
			idleanim = new AnimationClip(name + "_idle"), jumpanim = new AnimationClip(name + "_jump"), deathanim = new AnimationClip(name + "_death"),
		};
	}
}
