/*
 * Handles a game session's difficulty setup, HUD and menus. On the host or offline, Awake tunes
 * the block spawner, and in FitTheGap the player, for the chosen GameMode, while a network client
 * only switches its spawner off. On every GUI pass, OnGUI draws the world-space highscore and
 * height lines, the score, coin and pickup HUD, the end-of-game view and the pause pages. The
 * static flags Pause, LostGame and PauseMenu drive what OnGUI shows. Static fields outlive scene
 * loads, so each exit path resets them before loading "menu" or "game". Static helpers store
 * highscores per mode and step through the modes.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Classic and Arcade each come in three difficulties. FitTheGap has its own tuning and draws
    /// no height lines.
    /// </summary>
    public enum GameMode { ClassicEasy, ClassicMiddle, ClassicHard, ArcadeEasy, ArcadeMiddle, ArcadeHard, FitTheGap }

	public static int Score;
    public static int Highscore;
    public static bool Pause;
    /// <summary>
    /// When true, OnGUI shows the end-of-game view instead of the HUD.
    /// </summary>
    public static bool LostGame = false;
    /// <summary>
    /// Selects the pause page: 0 is the main page, 1 confirms returning to the menu and 2 confirms
    /// a restart. Any other value falls back to 0.
    /// </summary>
    public static int PauseMenu;
    public static int CollectedCoins;
    /// <summary>
    /// World-space height that sets the current height line and is the base for the highscore
    /// line's offset.
    /// </summary>
    public static int highesty;
    /// <summary>
    /// fpscount counts frames in the current window of about one second. hadfps holds the last
    /// completed count, which is shown as FPS.
    /// </summary>
    private int fpscount, hadfps;

    public static GameMode CurrentGameMode;

    public GUIStyle WindowStyle, LabelStyle, ButtonStyle, ScoreDisplay, PauseButton, PickupStyle, ScoreLine, HighScoreLine;

    private float pasttime;
    private Vector2 scoreboard_scroll = Vector2.zero;

    void Awake()
    {
        if (Network.isServer) Debug.Log("Server");
        else if (Network.isClient) Debug.Log("Client");
        else Debug.Log("Offline");
        // A client does not spawn walls itself, so its spawner is turned off and the difficulty
        // tuning below is skipped.
        if (Network.isClient) GameObject.Find("BlockSpawn").GetComponent<WallSpawn>().enabledScript = false;
        else
        {
            // Read before the mode branches, so the HUD and highscore line compare against this
            // mode's stored best.
            Highscore = GetHighScore();
            // Easy uses timeperbrick 3 with gravity 2, Middle uses 2 with 2.5, and Hard uses 1
            // with 3.
            if (CurrentGameMode == GameMode.ClassicEasy || CurrentGameMode == GameMode.ArcadeEasy)
            {
                WallSpawn spawnmanager = GameObject.Find("BlockSpawn").GetComponent<WallSpawn>();
                spawnmanager.timeperbrick = 3;
                spawnmanager.currentGravity = 2;
            }
            else if(CurrentGameMode == GameMode.ClassicMiddle || CurrentGameMode == GameMode.ArcadeMiddle)
            {
                WallSpawn spawnmanager = GameObject.Find("BlockSpawn").GetComponent<WallSpawn>();
                spawnmanager.timeperbrick = 2;
                spawnmanager.currentGravity = 2.5f;
            }
            else if (CurrentGameMode == GameMode.ClassicHard || CurrentGameMode == GameMode.ArcadeHard)
            {
                WallSpawn spawnmanager = GameObject.Find("BlockSpawn").GetComponent<WallSpawn>();
                spawnmanager.timeperbrick = 1;
                spawnmanager.currentGravity = 3;
            }
            else if (CurrentGameMode == GameMode.FitTheGap)
            {
                WallSpawn spawnmanager = GameObject.Find("BlockSpawn").GetComponent<WallSpawn>();
                PlayerController pcont = GameObject.Find("Player_Obj").GetComponent<PlayerController>();
                pcont.moveSpeed = 8;
                // Starting at -5 means the first five points pass while the HUD still shows 0.
                Score = -5;
                spawnmanager.timeperbrick = 2;
                spawnmanager.currentGravity = 1.5f;
                spawnmanager.gravitymultiplier = 0.01f;
                spawnmanager.timemultiplier = 0;
            }
        }
        // Only the host sends this RPC. RPCMode.All runs it on the host itself as well as on every
        // connected client.
        if (Network.isServer) GameObject.Find("BlockSpawn").GetComponent<NetworkView>().RPC("SpawnCharacterGhost", RPCMode.All);

    }

    void OnGUI()
    {
        if (CurrentGameMode != GameMode.FitTheGap)
        {
            // Left end of the current height line, at x=-7.5 and half a unit below highesty.
            Vector3 v2 = new Vector3(-7.5f, highesty - 0.5f, 0.0f);
            // Placed Highscore - Score units above the current line. For example, highesty 10,
            // Score 4 and Highscore 9 give y = 14.5, which is five units above the current line at
            // 9.5.
            Vector3 v3 = new Vector3(-7.5f, Highscore - Score + highesty - 0.5f, 0.0f);
            Vector3 v4 = new Vector3(7.5f, 0.0f, 0.0f);
            v4 = Camera.main.WorldToScreenPoint(v4);
            v2 = Camera.main.WorldToScreenPoint(v2);
            v3 = Camera.main.WorldToScreenPoint(v3);
            // Width in pixels of the world x range from -7.5 to 7.5.
            float heightwidth = (v4.x - v2.x);
            // WorldToScreenPoint measures y from the bottom, but GUI rects measure from the top,
            // so y is flipped.
            v2.y = Screen.height - v2.y;
            v3.y = Screen.height - v3.y;
            // Once Score reaches Highscore, the highscore line is no longer drawn and the current
            // line takes the highscore style.
            if (Score < Highscore)
            {
                GUI.Box(new Rect(v3.x, v3.y, heightwidth, 5), "Highscore", HighScoreLine);
                if (Settings.ShowCurrentHeightLine)
            	GUI.Box(new Rect(v2.x, v2.y, heightwidth, 5), string.Empty, ScoreLine);
            }
            else
            {
                if (Settings.ShowCurrentHeightLine)
                GUI.Box(new Rect(v2.x, v2.y, heightwidth, 5), string.Empty, HighScoreLine);
            }

        }
        if (!Pause)
        {
            if (Settings.ShowFPS)
                GUI.Label(new Rect(Screen.width / 2, 0, Screen.width / 2, 100), "FPS: " + hadfps, ScoreDisplay);
            if (LostGame)
            {
                // In networked games, this shows a scrollable list of every player ghost's score
                // and the countdown to the menu, instead of the game-over window.
                if (Network.isServer || Network.isClient)
                {
                    GUIStyle gs = new GUIStyle();
                    gs.alignment = TextAnchor.UpperCenter;
                    gs.font = LabelStyle.font;
                    gs.fontSize = 50;
                    gs.wordWrap = true;
                    gs.normal.textColor = Color.white;
                    GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
                    scoreboard_scroll = GUILayout.BeginScrollView(scoreboard_scroll);
                    string sbl = string.Empty;
                    foreach (PlayerGhost pg in WallSpawn.playerghosts)
                    {
                        sbl += "\n" + pg.ghost_name + ": " + pg.score;
                    }
                    if (WallSpawn.returntomenu) sbl += "\n\nBack to main menu in " + Mathf.Round(WallSpawn.timeuntilmenu) + " seconds";
                    GUILayout.Label("Your Score: " + Score + "\n\n" + sbl, gs);
                    GUILayout.EndScrollView();
                    GUILayout.EndArea();
                }
                else GUI.Window(0, new Rect(Screen.width / 3, Screen.height / 4, Screen.width / 3, Screen.height / 2), WindowFunction, "Game Over".ToUpper(), WindowStyle);
            }
            else
            {
                // A square one eighth of the screen height, in the top-right corner. It opens the
                // pause menu on its main page.
                if (GUI.Button(new Rect(Screen.width - Screen.height / 8, 0, Screen.height / 8, Screen.height / 8), string.Empty, PauseButton))
                {
                    PauseMenu = 0;
                    Pause = true;
                }
                // The HUD area stops a quarter of the screen height short of the right edge, which
                // leaves room for the pause button.
                GUILayout.BeginArea(new Rect(0, 0,Screen.width - Screen.height/4, Screen.height/5));
                GUILayout.BeginHorizontal();
                GUILayout.BeginVertical();
                // Negative scores show as 0. The highscore shown is the larger of Score and the
                // stored value, so a new record appears as it is made.
                GUILayout.Box("Score: " + ((Score < 0) ? 0 : Score), ScoreDisplay);
                GUILayout.Box("Highscore: " + ((Score > Highscore) ? Score : Highscore), ScoreDisplay);
                GUILayout.Box("Coins: " + CollectedCoins, ScoreDisplay);
                GUILayout.EndVertical();
                if (PlayerController.hasShield)
                {
                    // The shared PickupStyle background is swapped before each box, so each icon
                    // takes its texture from its own StaticPickups entry.
                    PickupStyle.normal.background = Pickup.StaticPickups[1].PickupSprite.texture;
                    GUILayout.Box(string.Empty, PickupStyle, GUILayout.Height(Screen.height/6), GUILayout.Width(Screen.height/6));
                }
                if (PlayerController.hasJumpBoost)
                {
                    PickupStyle.normal.background = Pickup.StaticPickups[2].PickupSprite.texture;
                    // The box text is the remaining boost value rounded to the nearest integer.
                    GUILayout.Box(string.Empty + Mathf.RoundToInt(PlayerController.hasJumpBoostLeft), PickupStyle, GUILayout.Height(Screen.height / 6), GUILayout.Width(Screen.height / 6));
                }
                if (PlayerController.hasSpeedBoost)
                {
                    PickupStyle.normal.background = Pickup.StaticPickups[3].PickupSprite.texture;
                    GUILayout.Box(string.Empty + Mathf.RoundToInt(PlayerController.hasSpeedBoostLeft), PickupStyle, GUILayout.Height(Screen.height / 6), GUILayout.Width(Screen.height / 6));
                }
                GUILayout.EndHorizontal();
                GUILayout.EndArea();
            }
        }
        else
        {
            switch (PauseMenu)
            {
                case 0:
                    // The buttons sit at 4/15, 7/15 and 10/15 of the screen height, and each is
                    // 2/15 tall.
                    if (GUI.Button(new Rect(Screen.width / 4, Screen.height * 4 / 15, Screen.width / 2, Screen.height * 2 / 15), "Resume", ButtonStyle)) Pause = false;
                    if (GUI.Button(new Rect(Screen.width / 4, Screen.height * 7 / 15, Screen.width / 2, Screen.height * 2 / 15), "Restart", ButtonStyle)) PauseMenu = 2;
                    if (GUI.Button(new Rect(Screen.width / 4, Screen.height * 10 / 15, Screen.width / 2, Screen.height * 2 / 15), "Back to main menu", ButtonStyle)) PauseMenu = 1;
                    break;
                case 1:
                    GUI.Box(new Rect(Screen.width / 4, Screen.height * 4 / 15, Screen.width / 2, Screen.height * 3 / 15), "You will lose your current progress and coins!", LabelStyle);
                    if (GUI.Button(new Rect(Screen.width / 4, Screen.height * 8 / 15, Screen.width / 2, Screen.height * 2 / 15), "Continue", ButtonStyle))
                    {
                        if (Network.isServer || Network.isClient) Network.Disconnect();
                        // Statics are reset before the scene loads. Clearing CollectedCoins drops
                        // this run's coins, as the warning text says.
                        LostGame = false; Pause = false; Score = 0; CollectedCoins = 0; Application.LoadLevel("menu");
                    }
                    // Abort resumes play directly. PauseMenu goes back to 0 the next time the
                    // pause button is pressed.
                    if (GUI.Button(new Rect(Screen.width / 4, Screen.height * 11 / 15, Screen.width / 2, Screen.height * 2 / 15), "Abort", ButtonStyle)) Pause = false;
                    break;
                case 2:
                    GUI.Box(new Rect(Screen.width / 4, Screen.height * 4 / 15, Screen.width / 2, Screen.height * 3 / 15), "You will lose your current progress and coins!", LabelStyle);
                    if (GUI.Button(new Rect(Screen.width / 4, Screen.height * 8 / 15, Screen.width / 2, Screen.height * 2 / 15), "Continue", ButtonStyle))
                    {
                        // Any network session is closed before the game scene reloads.
                        if (Network.isServer || Network.isClient) Network.Disconnect();
                        LostGame = false; Pause = false; Score = 0; CollectedCoins = 0; Application.LoadLevel("game");
                    }
                    if (GUI.Button(new Rect(Screen.width / 4, Screen.height * 11 / 15, Screen.width / 2, Screen.height * 2 / 15), "Abort", ButtonStyle)) Pause = false;
                    break;
                default:
                    PauseMenu = 0;
                    break;
            }
        }
    }

    void Update()
    {
        // Counts frames until the summed deltaTime reaches one second, then copies the count to
        // hadfps and starts over. At 60 frames per second, hadfps becomes about 60.
        if (pasttime < 1)
        {
            fpscount += 1;
            pasttime += Time.deltaTime;
        }
        else
        {
            pasttime = 0;
            hadfps = fpscount;
            fpscount = 0;
        }
    }

    public void WindowFunction(int windowID)
    {
        // Shows the stored coin total in Settings.Coins, not this run's CollectedCoins.
        GUI.Label(new Rect(0, 0, Screen.width / 3, Screen.height / 4), "Your Score: ".ToUpper() + Score + "\nHighscore: ".ToUpper() + Highscore + "\nCoins: " + Settings.Coins, LabelStyle);
        if (GUI.Button(new Rect(0, Screen.height / 4, Screen.width / 3, Screen.height / 8), "Back to main menu".ToUpper(), ButtonStyle))
        {
            // Resets the shared flags and score before switching scenes.
            LostGame = false; Pause = false; Score = 0; Application.LoadLevel("menu");
        }
        if (GUI.Button(new Rect(0, Screen.height / 4 + Screen.height / 8, Screen.width / 3, Screen.height / 8), "Restart".ToUpper(), ButtonStyle))
        {
            LostGame = false; Pause = false; Score = 0; Application.LoadLevel("game");
        }
    }

    public static int GetHighScore()
    {
        // The key is the enum name appended to the prefix, for example high_score_ArcadeHard. A
        // missing key reads as 0.
        return PlayerPrefs.GetInt("high_score_" + CurrentGameMode);
    }

    public static void SaveHighScore()
    {
        // Overwrites the stored value with the current Score without comparing it to the old
        // value.
        PlayerPrefs.SetInt("high_score_" + CurrentGameMode.ToString(), Score);
    }

    void OnDisconnectedFromServer(NetworkDisconnection info)
    {
        // Unity calls this on a client when its connection ends. State is reset and the player
        // returns to the menu.
        LostGame = false; Pause = false; Score = 0; Application.LoadLevel("menu");
    }

    public static string TranslateGameMode(GameMode gmode)
    {
        // Display names for the six Classic and Arcade modes.
        if (gmode == GameMode.ArcadeEasy) return "Arcade - Easy";
        else if (gmode == GameMode.ArcadeMiddle) return "Arcade - Medium";
        else if (gmode == GameMode.ArcadeHard) return "Arcade - Hard";
        else if (gmode == GameMode.ClassicEasy) return "Classic - Easy";
        else if (gmode == GameMode.ClassicMiddle) return "Classic - Medium";
        else if (gmode == GameMode.ClassicHard) return "Classic - Hard";
        else return "Fatal Error";
    }

    public static GameMode GetNextGameMode(GameMode gmode)
    {
        // Cycles Classic Easy, Middle and Hard, then Arcade Easy, Middle and Hard, and wraps back
        // to ClassicEasy. FitTheGap also maps to ClassicEasy, so it is never reached through this
        // cycle.
        if (gmode == GameMode.ClassicEasy) return GameMode.ClassicMiddle;
        else if (gmode == GameMode.ClassicMiddle) return GameMode.ClassicHard;
        else if (gmode == GameMode.ClassicHard) return GameMode.ArcadeEasy;
        else if (gmode == GameMode.ArcadeEasy) return GameMode.ArcadeMiddle;
        else if (gmode == GameMode.ArcadeMiddle) return GameMode.ArcadeHard;
        else if (gmode == GameMode.ArcadeHard) return GameMode.ClassicEasy;
        else return GameMode.ClassicEasy;
    }

    public static GameMode GetPreviosGameMode(GameMode gmode)
    {
        // The exact reverse of GetNextGameMode: ClassicEasy wraps to ArcadeHard, and FitTheGap
        // maps to ClassicEasy.
        if (gmode == GameMode.ClassicEasy) return GameMode.ArcadeHard;
        else if (gmode == GameMode.ArcadeHard) return GameMode.ArcadeMiddle;
        else if (gmode == GameMode.ArcadeMiddle) return GameMode.ArcadeEasy;
        else if (gmode == GameMode.ArcadeEasy) return GameMode.ClassicHard;
        else if (gmode == GameMode.ClassicHard) return GameMode.ClassicMiddle;
        else if (gmode == GameMode.ClassicMiddle) return GameMode.ClassicEasy;
        else return GameMode.ClassicEasy;
    }

}
