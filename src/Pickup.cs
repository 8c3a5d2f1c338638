/*
 * Drives one falling collectible. When it is created, it picks a coin or a power-up based on the
 * game mode. Each physics step it falls until a block is under it, and it expires after lying
 * there. When the player touches it, it applies its effect through static flags in
 * PlayerController and GameManager counters, then destroys itself. The Pickups array of Define
 * entries serves as both the sprite and sound table and the per-type upgrade levels, which the
 * save, load, reset and upgrade methods keep in PlayerPrefs under keys built from each name.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Class handling Pickups
/// </summary>
public class Pickup : MonoBehaviour
{
	/// <summary>
	/// Data Define for Pickup Types
	/// </summary>
	[System.Serializable]
	public class Define
	{
		/// <summary>
		/// What else with the PlayerController does the Sprite effect
		/// </summary>
		public enum SpriteEffect
		{
			None,
			Coin,
			Schield,
			SpeedBoost,
			JumpBoost
		}

		public Sprite PickupSprite;
		public string PickupName = string.Empty;
		public SpriteEffect spriteEffect;
		/// <summary>
		/// Multiplies boost duration, with five seconds of jump or speed boost per level;
		/// LoadPickups keeps it at 1 or more.
		/// </summary>
		public int pickup_level = 1;
		public int max_pickup_level = 1;
		public AudioClip pickupSound;
	}
	/// <summary>
	/// Index 0 is always treated as the coin; Awake draws power-ups only from index 1 upward.
	/// </summary>
	public Define[] Pickups;
	/// <summary>
	/// Set to this instance's array in Awake. Define is a class, so level changes made through
	/// either array are seen through both, but a later reassignment of Pickups is not seen here.
	/// </summary>
	public static Define[] StaticPickups;

	/// <summary>
	/// Layer Mask used for the Raycast so the Block is recognized
	/// </summary>
	public LayerMask ground;

	protected GameObject Player;
    protected int pickup_id;
    protected AudioSource effectSource;

	/// <summary>
	/// the Gravity, the Pickup is falling with.
	/// </summary>
    public float gravity = 0.06f;
	/// <summary>
	/// How many seconds should this Pickup stay on the Ground, before it dies
	/// </summary>
    protected float timetolife = 10f;

	/// <summary>
	/// Called on the 1st frame
	/// </summary>
    public void Awake()
    {
		StaticPickups = Pickups;
        effectSource = GameObject.Find("Effect Source").GetComponent<AudioSource>();

        // Classic modes and FitTheGap only ever spawn coins; modes not listed here leave pickup_id
        // at 0 and keep the prefab's sprite.
        if (GameManager.CurrentGameMode == GameManager.GameMode.ClassicEasy || GameManager.CurrentGameMode == GameManager.GameMode.ClassicMiddle || GameManager.CurrentGameMode == GameManager.GameMode.ClassicHard || GameManager.CurrentGameMode == GameManager.GameMode.FitTheGap)
        {
            GetComponent<SpriteRenderer>().sprite = Pickups[0].PickupSprite;
            pickup_id = 0;
            print("Coin - Classic/Hardcore");
        }
        else
        if (GameManager.CurrentGameMode == GameManager.GameMode.ArcadeEasy ||
            GameManager.CurrentGameMode == GameManager.GameMode.ArcadeMiddle ||
            GameManager.CurrentGameMode == GameManager.GameMode.ArcadeHard)
        {
            // Integer Random.Range excludes its upper bound, so this yields 0, 1 or 2 and a
            // power-up appears about one time in three; the second Range likewise picks from 1 to
            // Pickups.Length - 1, never the coin.
            if (Mathf.RoundToInt(UnityEngine.Random.Range(0, 3)) == 1)
            {
                pickup_id = Mathf.RoundToInt(UnityEngine.Random.Range(1, Pickups.Length));
                GetComponent<SpriteRenderer>().sprite = Pickups[pickup_id].PickupSprite;
                print("Pickup - Arcade");
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = Pickups[0].PickupSprite;
                pickup_id = 0;
                print("Coin - Arcade");
            }
        }
		
        Player = GameObject.Find("Player_Obj");
    }

	/// <summary>
	/// Called X-Time per second
	/// </summary>
	public void FixedUpdate()
	{
        // Collection is by distance rather than collision: within half a unit of the player's
        // position the effect is applied once and the object is destroyed.
        if (Vector2.Distance(Player.transform.position, transform.position) < 0.5f)
        {
            Pickup.Define.SpriteEffect effect = Pickups[pickup_id].spriteEffect;
            int pickuplevel = Pickups[pickup_id].pickup_level;
            effectSource.PlayOneShot(Pickups[pickup_id].pickupSound); 
            switch (effect)
            {
                case Define.SpriteEffect.None:
                    break;

                case Define.SpriteEffect.Coin:
                    // Coins count toward the score and toward the run's coin total, which
                    // PlayerController adds to Settings.Coins when the run ends.
                    GameManager.CollectedCoins++;
                    GameManager.Score++;
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_FIRST_COIN", 100, (bool success) =>
                        {
                        });
                    }
                    break;

                case Define.SpriteEffect.Schield:
                    // The shield has no duration; it lasts until PlayerController uses it up on
                    // the next head hit.
                    PlayerController.hasShield = true;
                    break;

                case Define.SpriteEffect.JumpBoost:
                    PlayerController.hasJumpBoost = true;
                    // Duration scales with level, so level 2 gives 10 seconds; collecting again
                    // resets the timer to the full duration rather than adding to it.
                    PlayerController.hasJumpBoostLeft = 5f * pickuplevel;
                    break;

                case Define.SpriteEffect.SpeedBoost:
                    PlayerController.hasSpeedBoost = true;
                    PlayerController.hasSpeedBoostLeft = 5f * pickuplevel;
                    break;
            }

            Destroy(gameObject);

        }
		
		
		
		// A short downward ray looks for a block within half a unit. While one is there the pickup
		// rests and its lifetime counts down, since Time.deltaTime equals the fixed step inside
		// FixedUpdate; otherwise it drops by gravity units per step unless paused.
		if(Physics2D.Raycast(transform.position, -Vector2.up, 0.5f, ground).collider != null)
		{
			timetolife -= Time.deltaTime;
			if(timetolife < 0f)
			{
				Destroy(gameObject);
			}
		}
		else
		{
			if(!GameManager.Pause)
				transform.position = new Vector3(transform.position.x, transform.position.y - gravity, transform.position.z);
		}
	}

    public void SavePickups()
    {

        foreach (Define type in Pickups)
        {
            PlayerPrefs.SetInt("pickup." + type.PickupName, type.pickup_level);
        }
    }

    public void LoadPickups()
    {
        List<Define> temp = new List<Define>();
        foreach (Define type in Pickups)
        {
            // GetInt returns 0 for a missing key, so types never saved fall back to level 1.
            type.pickup_level = PlayerPrefs.GetInt("pickup." + type.PickupName);
            if (type.pickup_level <= 0)
            {
                type.pickup_level = 1;
            }
            temp.Add(type);
        }

        // The rebuilt array holds the same Define objects, whose levels were already changed in
        // place.
        Pickups = temp.ToArray();
    }

    public void ResetPickups()
    {
        List<Define> temp = new List<Define>();
        foreach (Define type in Pickups)
        {
            type.pickup_level = 1;
            temp.Add(type);
        }

        Pickups = temp.ToArray();
    }

    public void UpgradePickups(string pickup_name)
    {
        List<Define> temp = new List<Define>();
        foreach (Define type in Pickups)
        {
            // Raises every entry with a matching name by one, capped at max_pickup_level: level 2
            // of 3 becomes 3, and a further call leaves it at 3.
            if (type.PickupName == pickup_name && type.pickup_level < type.max_pickup_level)
            {
                type.pickup_level++;
            }
            temp.Add(type);
        }

        Pickups = temp.ToArray();
    }
	
    [RPC]
    public void SpawnPickup()
    {

    }


}
