/*
 * Runs the local player each physics step. It first checks for a block landing on the head, which
 * either uses up the shield or ends the run. It then turns keyboard, touch, tilt or swipe input
 * into horizontal velocity and jumps, counts down the boost timers and awards height score. The
 * static boost and shield flags are shared with Pickup, which sets them, and the end-of-run branch
 * writes to GameManager and Settings before saving. Awake must run first: it resets buffs, loads
 * the selected character's music and animations, scales volume and lays out the touch rectangles
 * for the chosen control mode.
 */
using UnityEngine;


/// <summary>
/// Class handling the Playercontroller
/// </summary>
public class PlayerController : MonoBehaviour
{

	/// <summary>
	/// The Rigidbody2D of the Player
	/// </summary>
	protected Rigidbody2D rigbody;

	/// <summary>
    /// The Box Collider of the Player
	/// </summary>
	protected BoxCollider2D boxcoll;

	/// <summary>
	/// The SpriteRenderer of the Player
	/// </summary>
	protected SpriteRenderer spriterend;

	/// <summary>
	/// The Animator for the Characters
	/// </summary>
	protected Animator anim;

	/// <summary>
	/// Array for the Layermask, so the Player can recognize Blocks
	/// </summary>
	public LayerMask ground;

    /// <summary>
    /// Array for the Layermask, so the Player can recognize Blocks
    /// </summary>
    public LayerMask GameSet;

	/// <summary>
	/// How fast the Player can move on X-Axis
	/// </summary>
	public float moveSpeed = 5f;
	/// <summary>
	/// How high the Jump should be
	/// </summary>
    public float jumpheigth = 15f;

    /// <summary>
    /// groundHeightMarker at the feet serves ground and score checks; headHitMarker detects a block
    /// landing on the player.
    /// </summary>
    public Transform groundHeightMarker;
    public Transform headHitMarker;

    /// <summary>
    /// The Animation that is currently playing on the Player Object
    /// </summary>
	public string c_animation = string.Empty;

    public GUIStyle ButtonRight;
    public GUIStyle ButtonLeft;
    public GUIStyle ButtonJump;

    public GUIStyle ButtonSneak;

    protected AudioSource effectSource;
    protected AudioSource musicSource;

    public AudioClip jumpsound;
    public AudioClip gameover_sound;

    /// <summary>
    /// Static so Pickup can grant boosts; the Left values are seconds remaining, counted down in
    /// FixedUpdate.
    /// </summary>
    public static bool hasSpeedBoost;
    public static float hasSpeedBoostLeft;

    public static bool hasJumpBoost;
    public static float hasJumpBoostLeft;

    /// <summary>
    /// True unless a jump input is held this step; used to cut upward speed when the jump is let go
    /// early.
    /// </summary>
    private bool jumpReleased;

    /// <summary>
    /// GUI-space rectangles with the origin at the top-left. They stay zero-sized unless the
    /// control mode needs them, so Contains never matches them.
    /// </summary>
    private Rect leftmoventRect = new Rect(0, 0, 0, 0);
    private Rect rightmoventRect = new Rect(0, 0, 0, 0);
    private Rect jumpmovementRect = new Rect(0, 0, 0, 0);

    public Characters.CharacterDefine currentcharacter;
    /// <summary>
    /// Target lane for swipe control, moved by one per horizontal swipe and steered toward in
    /// FixedUpdate.
    /// </summary>
    public int current_x_pos;

    /// <summary>
    /// Called on the 1st frame
    /// </summary>
    void Awake()
    {
        rigbody = GetComponent<Rigidbody2D>();
        spriterend = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        boxcoll = GetComponent<BoxCollider2D>();
        current_x_pos = Mathf.RoundToInt(transform.position.x-0.5f);

        // reset buffs
        hasShield = false;
        hasSpeedBoost = false;
        hasJumpBoost = false;

        Characters chars = GameObject.Find("CharacterManager").GetComponent<Characters>();
        chars.LoadCharacters();
        currentcharacter = chars.AllCharacters[chars.SelectedCharacter];

        musicSource = GameObject.Find("Audio Source").GetComponent<AudioSource>();
        musicSource.clip = currentcharacter.PlayerSpecificMusic;

        effectSource = GameObject.Find("Effect Source").GetComponent<AudioSource>();

        // On desktop both sources start at 0.1 instead of their scene volume.
        if (!Util.isMobile())
        {
            musicSource.volume = 0.1f;
            effectSource.volume = 0.1f;
        }

        // Volume is scaled by the stored setting minus one, as a percent. On desktop with
        // MusicSound 100 the music ends at 0.1 / 100 * 99 = 0.099, and a setting of 1 gives
        // silence.
        musicSource.volume /= 100;
        musicSource.volume *= (Settings.MusicSound - 1);
        effectSource.volume /= 100;
        effectSource.volume *= (Settings.EffectSound - 1);

        musicSource.Play();

        // Resets the best height so score counts from the ground for this run.
        GameManager.highesty = 0;

        // Buttons are squares one quarter of the screen height wide, placed in the bottom corners.
        // At 1920x1080 each side is 270, with left at x 0, right at x 270 and jump at x 1650, all
        // at y 810. Tilt mode needs only the jump button; other modes leave all three empty.
        if (Settings.ControlMode == 1 || Settings.ControlMode == 2)
        {
            if (Settings.ControlMode == 2)
            {
                jumpmovementRect = new Rect(Screen.width - Screen.height / 4, Screen.height - Screen.height / 4, Screen.height / 4, Screen.height / 4);
            }
            else
            {
                leftmoventRect = new Rect(0, Screen.height - Screen.height / 4, Screen.height / 4, Screen.height / 4);
                rightmoventRect = new Rect(Screen.height / 4, Screen.height - Screen.height / 4, Screen.height / 4, Screen.height / 4);
                jumpmovementRect = new Rect(Screen.width - Screen.height / 4, Screen.height - Screen.height / 4, Screen.height / 4, Screen.height / 4);
            }
        }
		else
		if(Settings.ControlMode == 3)
		{
			// Swipe mode uses gestures instead of buttons, through a recognizer added at runtime.
			GestureRecognizer gesture = gameObject.AddComponent<GestureRecognizer>();
			gesture.Swipe += OnGesture;
		}
    }

	void OnGesture(GestureRecognizer.SwipeDirection direction)
	{
		// An up swipe jumps only when grounded; a down swipe forces a fast fall.
		switch(direction)
		{
		case GestureRecognizer.SwipeDirection.Up:
			JumpIfGrounded ();
			break;
		case GestureRecognizer.SwipeDirection.Down:
			ForceDown ();
			break;
		case GestureRecognizer.SwipeDirection.Left:
			// Lanes are clamped from -(width / 2 + 1) to width / 2, so a sGameSceenWidth of 10
			// allows -6 to 5.
			current_x_pos--;

                if (current_x_pos < -(WallSpawn.sGameSceenWidth / 2 + 1))
                {
                    current_x_pos = -(WallSpawn.sGameSceenWidth / 2 + 1);
                }
			break;
		case GestureRecognizer.SwipeDirection.Right:
			current_x_pos++;

                if (current_x_pos > WallSpawn.sGameSceenWidth / 2)
                {
                    current_x_pos = WallSpawn.sGameSceenWidth / 2;
                }
			break;
		}
	}

	/// <summary>
	/// Called X-Time per second
	/// </summary>
	void FixedUpdate()
	{
		
		// After the run ends nothing here runs, which also keeps the removed Rigidbody2D from
		// being touched.
		if(GameManager.LostGame)
		{
			return;
		}

        // A block overlapping the tiny circle at headHitMarker counts as a hit from above.
        if(Physics2D.OverlapCircle(headHitMarker.position, 0.025f, ground))
        {
            if (PlayerController.hasShield)
            {
                PlayerController.hasShield = false;

                // The shield is used up and the player is lifted in 0.75-unit steps until the head
                // is clear; the rest of this step is then skipped.
                while (Physics2D.OverlapCircle(headHitMarker.position, 0.025f, ground))
                {
                    transform.position += new Vector3(0, 0.75f, 0);
                }
                return;
            }
            else
            {
                // The final score goes to the highscore and, on mobile, to the leaderboard for the
                // current mode.
                if (GameManager.Score > GameManager.Highscore)
                {
                    GameManager.SaveHighScore();
                    GameManager.Highscore = GameManager.Score;
                }

                if (Util.isMobile())
                {
                    string leaderboard = string.Empty;
                    switch (GameManager.CurrentGameMode)
                    {
                        case GameManager.GameMode.ArcadeEasy:
                            leaderboard = "LEADERBOARD_ID_ARCADE_EASY";
                            break;
                        case GameManager.GameMode.ArcadeMiddle:
                            leaderboard = "LEADERBOARD_ID_ARCADE_MIDDLE";
                            break;
                        case GameManager.GameMode.ArcadeHard:
                            leaderboard = "LEADERBOARD_ID_ARCADE_HARD";
                            break;
                        case GameManager.GameMode.ClassicEasy:
                            leaderboard = "LEADERBOARD_ID_CLASSIC_EASY";
                            break;
                        case GameManager.GameMode.ClassicMiddle:
                            leaderboard = "LEADERBOARD_ID_CLASSIC_MIDDLE";
                            break;
                        case GameManager.GameMode.ClassicHard:
                            leaderboard = "LEADERBOARD_ID_CLASSIC_HARD";
                            break;
                        case GameManager.GameMode.FitTheGap:
                            leaderboard = "LEADERBOARD_ID_FIT_THE_GAP";
                            break;
                    }
                    // The leaderboard name stays empty for a mode not listed, and this length
                    // check then skips reporting.
                    if (leaderboard.Length > 1)
                    {
                        Social.ReportScore(GameManager.Score, leaderboard, (bool success) =>
                        {
                        });
                    }
                }

                GameManager.LostGame = true;
                // Networked games refresh the ghost list once the run is marked lost.
                if (Network.isClient || Network.isServer)
                {
                    WallSpawn.RefreshGhostList();
                }

                musicSource.Stop();
                musicSource.PlayOneShot(gameover_sound);
                anim.Play(currentcharacter.deathanim.name);
                c_animation = "death";

                if (GameManager.Score < 0)
                {
                    GameManager.Score = 0;
                }

                // Run coins move into the stored total and are cleared, so they are never counted
                // twice; Settings.Save then writes them along with the death count.
                Settings.Coins += GameManager.CollectedCoins;
                Settings.DeathCounter ++;

                GameManager.CollectedCoins = 0;

                if (Settings.Coins >= 50 && Application.platform == RuntimePlatform.Android)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_50_COINS", 100, (bool success) =>
                    {
                    });
                }

                Settings.Save();
                // Removing the Rigidbody2D stops physics on the body; PlayerGhost checks for its
                // absence and sends zero velocity.
                Destroy(GetComponent<Rigidbody2D>());
            }
        }

        if (!GameManager.LostGame && !GameManager.Pause)
        {
            bool walk = false;
            rigbody.WakeUp();

            // Boosts count down by the fixed step, so at a 0.02 s step a 10-second boost lasts 500
            // steps.
            if(hasJumpBoost)
            {
                hasJumpBoostLeft -= Time.fixedDeltaTime;
                if(hasJumpBoostLeft < 0f)
                {
                    hasJumpBoost = false;
                }
            }

            if (hasSpeedBoost)
            {
                hasSpeedBoostLeft -= Time.fixedDeltaTime;
                if (hasSpeedBoostLeft < 0f)
                {
                    hasSpeedBoost = false;
                }
            }


            // Assumed released each step until a held key or a touch on the jump button says
            // otherwise.
            jumpReleased = true;

            if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.W))
            {
                jumpReleased = false;
                JumpIfGrounded();
                walk = true;
            }

            if (Input.GetKey(KeyCode.A))
            {
                walk = true;
                MoveLeft();
            }
            else
            if (Input.GetKey(KeyCode.D))
            {
                walk = true;
                MoveRight();
            }
            else
            if (rigbody.velocity.x < moveSpeed || rigbody.velocity.x > -moveSpeed)
            {
                rigbody.velocity = new Vector2(0, rigbody.velocity.y);
            }


            foreach (Touch t in Input.touches)
            {
                Vector2 touchpos = t.position;
                // Touch positions have their origin at the bottom-left and GUI rectangles at the
                // top-left, so y is flipped before the test.
                touchpos.y = Screen.height - touchpos.y;
                if (leftmoventRect.Contains(touchpos))
                {
                    walk = true;
                    MoveLeft();
                }
                else
                    if (rightmoventRect.Contains(touchpos))
                {
                    walk = true;
                    MoveRight();
                }

                // Checked apart from the movement buttons, so one finger can jump while another
                // moves.
                if (jumpmovementRect.Contains(touchpos))
                {
                    walk = true;
                    jumpReleased = false;
                    JumpIfGrounded();
                }
            }



            // Release JumpButton to reduce Velocity
            if (jumpReleased && !isGrounded())
            {
                // While rising, upward speed shrinks 15 percent per step (15 becomes 12.75, then
                // about 10.84), giving a shorter jump on a quick release. Swipe mode is left out
                // because a swipe never holds the jump.
                if (rigbody.velocity.y > 0 && Settings.ControlMode != 3)
                {
                    rigbody.velocity = new Vector2(rigbody.velocity.x, rigbody.velocity.y * 0.85f);
                }
            }

            if (Settings.ControlMode == 2)
            {
                float tilt = Settings.GetTilt();
                // Tilt past the sensitivity threshold moves the player: with 0.1, a reading of 0.2
                // moves right and -0.05 does nothing.
                if (tilt > Settings.GS_Sensivity)
                {
                    walk = true;
                    MoveRight();
                }
                else
                {
                    if (tilt < -Settings.GS_Sensivity)
                    {
                        walk = true;
                        MoveLeft();
                    }
                }
            }
            else
            if (Settings.ControlMode == 3)
            {
                // The position shifted by half a unit and rounded is compared with the target
                // lane. At x 3.2, RoundToInt(2.7) is 3, so with lane 2 the player moves left until
                // they match.
                if (Mathf.RoundToInt(transform.position.x-0.5f) > current_x_pos)
                {
                    walk = true;
                    MoveLeft();
                }
                else
                    if (Mathf.RoundToInt(transform.position.x-0.5f) < current_x_pos)
                {
                    walk = true;
                    MoveRight();
                }
            }

            if (GameManager.CurrentGameMode != GameManager.GameMode.FitTheGap)
            {
                // Score rises only when standing on a block more than 0.9 above the best height.
                // With highesty 0 and y 2.1, it adds RoundToInt(2.6) = 3 and sets highesty to 3,
                // so the next award needs y above 3.9.
                if (transform.position.y > GameManager.highesty + 0.9f && Physics2D.OverlapCircle(groundHeightMarker.position, 0.05f, ground))
                {
                    GameManager.Score += Mathf.Abs(Mathf.RoundToInt(transform.position.y - GameManager.highesty + 0.5f));
                    GameManager.highesty = Mathf.RoundToInt(transform.position.y + 0.5f);
                }
            }

            // Idle starts once when standing still on the ground; the c_animation check keeps it
            // from restarting every step.
            if (!walk)
            {
                if (isGrounded() && c_animation != "idle")
                {
                    anim.Play(currentcharacter.idleanim.name);
                    c_animation = "idle";
                }
            }
        }
        else
        {
            // When paused, the body is put to sleep so it stops simulating.
            rigbody.Sleep();
        }
	}

    public void MoveRight()
    {
        // Probes 0.2 units right from the collider's right edge, at half its height plus 0.3 below
        // the transform, first against ground and then GameSet; any hit stops horizontal motion
        // instead of pushing into the block.
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + (boxcoll.size.x / 2f), transform.position.y - ((boxcoll.size.y / 2f)+0.3f)), Vector2.right, 0.2f, ground);

        if (hit.collider == null)
        {
            hit = Physics2D.Raycast(new Vector2(transform.position.x + (boxcoll.size.x / 2f), transform.position.y - ((boxcoll.size.y / 2f) + 0.3f)), Vector2.right, 0.2f, GameSet);
        }

        if (hit.collider != null)
        {
            rigbody.velocity = new Vector2(0, rigbody.velocity.y);
            return;
        }

        // Speed boost adds half the base speed, so 5 becomes 7.5.
        rigbody.velocity = new Vector2(moveSpeed, rigbody.velocity.y);
        if(hasSpeedBoost)
        {
            rigbody.velocity = new Vector2(rigbody.velocity.x + (moveSpeed/2f), rigbody.velocity.y);
        }

        // Facing is set by rotation: zero faces right, while 180 degrees about y in MoveLeft
        // mirrors the sprite.
        transform.eulerAngles = Vector3.zero;
        if (c_animation != "walk" && isGrounded())
        {
            anim.Play(currentcharacter.walkanim.name);
            c_animation = "walk";
        }
    }

    public void MoveLeft()
    {
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x - (boxcoll.size.x / 2f), transform.position.y - ((boxcoll.size.y / 2f) + 0.3f)), -Vector2.right, 0.2f, ground);

        if (hit.collider == null)
        {
            hit = Physics2D.Raycast(new Vector2(transform.position.x - (boxcoll.size.x / 2f), transform.position.y - ((boxcoll.size.y / 2f) + 0.3f)), -Vector2.right, 0.2f, GameSet);
        }

        if (hit.collider != null)
        {
            rigbody.velocity = new Vector2(0, rigbody.velocity.y);
            return;
        }

        rigbody.velocity = new Vector2(-moveSpeed, rigbody.velocity.y);
        if (hasSpeedBoost)
        {
            rigbody.velocity = new Vector2(rigbody.velocity.x - (moveSpeed / 2f), rigbody.velocity.y);
        }

        transform.eulerAngles = new Vector3(0, 180, 0);
        if (c_animation != "walk" && isGrounded())
        {
            anim.Play(currentcharacter.walkanim.name);
            c_animation = "walk";
        }

    }

    protected void Jump()
    {
        // Jump boost adds a quarter of the base velocity, so 15 becomes 18.75.
        rigbody.velocity = new Vector2(rigbody.velocity.x, jumpheigth);
        if (hasJumpBoost)
        {
            rigbody.velocity = new Vector2(rigbody.velocity.x, rigbody.velocity.y + (jumpheigth / 4f));
        }

        anim.Play(currentcharacter.jumpanim.name);
        // The sound plays only when the state is not already jump, so it is not repeated each step
        // until walking or idling resets the state.
        if (c_animation != "jump")
        {
            effectSource.PlayOneShot(jumpsound);
        }
        c_animation = "jump";
    }


    public void JumpIfGrounded()
    {
        if (isGrounded())
        {
            Jump();
        }
    }

    /// <summary>
    /// Airborne, it sends the player down at jump speed and returns true; grounded, it only clears
    /// vertical speed and returns false.
    /// </summary>
    public bool ForceDown()
    {

        if (!isGrounded())
        {
            rigbody.velocity = new Vector2(rigbody.velocity.x, -jumpheigth);
            return true;
        }

        rigbody.velocity = new Vector2(rigbody.velocity.x, 0);
        return false;
    }

    protected bool isGrounded()
    {
        // Grounded means the small box at groundHeightMarker, 0.05 by 0.0546875 units and turned
        // -90 degrees, overlaps a ground-layer collider.
        if (Physics2D.OverlapBox(groundHeightMarker.position, new Vector2(0.05f, 0.0546875f), -90, ground))
        {
            return true;
        }
        return false;
    }

    void OnGUI()
    {
        // Buttons are drawn only while playing. Their return values are ignored, since presses are
        // read from Input.touches in FixedUpdate.
        if (!GameManager.Pause && !GameManager.LostGame)
        {
            GUI.RepeatButton(leftmoventRect, string.Empty, ButtonLeft);
            GUI.RepeatButton(rightmoventRect, string.Empty, ButtonRight);

            GUI.RepeatButton(jumpmovementRect, string.Empty, ButtonJump);
        }
    }


    /// <summary>
    /// Reset in Awake, set by Pickup and used up by the next head hit.
    /// </summary>
    public static bool hasShield = false;
}
