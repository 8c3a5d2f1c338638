/*
 * Holds game settings and persistent counters in static fields, which Load reads from PlayerPrefs
 * and Save writes back. Other code reads them directly, such as the control mode and sound levels
 * in PlayerController and the coin total after each run.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

    /// <summary>
    /// 1 = on-screen buttons, 2 = tilt, 3 = gesture.
    /// </summary>
    public static int ControlMode = 0;

    public static bool FrameLimiter = false;

    public static float GS_Sensivity = 0.1f;

    public static int Coins = 0;

    public static int DeathCounter = 0;

    public static bool ShowFPS = false;

    public static bool ShowCurrentHeightLine = false;

    /// <summary>
    /// Set by Load as its first step.
    /// </summary>
    public static bool loaded = false;

    public static int MusicSound = 100;

    public static int EffectSound = 100;

    public static string multiplayer_name = "Player";

    public static int SelectedBlockStyle = 0;

    public static void Load()
    {
        loaded = true;

        ControlMode = PlayerPrefs.GetInt("UseG_Sensor");

        Coins = PlayerPrefs.GetInt("Current_Coins");
        DeathCounter = PlayerPrefs.GetInt("DeathCounter");

        ControlMode = PlayerPrefs.GetInt("ControlMode");
        SelectedBlockStyle = PlayerPrefs.GetInt("SelectedBlockStyle");

        if (PlayerPrefs.GetInt("ShowFPS") == 1)
        {
            ShowFPS = true;
        }

        // Missing keys read as 0, so sensitivity is raised to its 0.1 minimum.
        GS_Sensivity = PlayerPrefs.GetFloat("GS_Sensivity");
        if (GS_Sensivity < 0.1f)
        {
            GS_Sensivity = 0.1f;
        }

        MusicSound = PlayerPrefs.GetInt("MusicSound");
        EffectSound = PlayerPrefs.GetInt("EffectSound");


        // Only negative stored volumes fall back to 100; a missing key reads as 0.
        if (MusicSound < 0)
        {
            MusicSound = 100;
        }

        if (EffectSound < 0)
        {
            EffectSound = 100;
        }

        FrameLimiter = PlayerPrefs.GetInt("Framelimiter") == 1;
        ShowCurrentHeightLine= PlayerPrefs.GetInt("ShowCurrentHeightLine") == 1;

        multiplayer_name = PlayerPrefs.GetString("multiplayer_name");
        // An empty stored name falls back to Player.
        if(multiplayer_name == null || multiplayer_name == string.Empty)
        {
            multiplayer_name = "Player";
        }

    }
    public static void Save()
    {
        PlayerPrefs.SetInt("ControlMode", ControlMode);
        PlayerPrefs.SetInt("Current_Coins", Coins);
        PlayerPrefs.SetInt("DeathCounter", DeathCounter);
        PlayerPrefs.SetFloat("GS_Sensivity", GS_Sensivity);
        PlayerPrefs.SetInt("MusicSound", MusicSound);
        PlayerPrefs.SetInt("EffectSound", EffectSound);
        PlayerPrefs.SetInt("ShowFPS", ShowFPS ? 1 : 0);
        PlayerPrefs.SetInt("Framelimiter", FrameLimiter ? 1 : 0);
        PlayerPrefs.SetInt("ShowCurrentHeightLine", ShowCurrentHeightLine ? 1 : 0);
        PlayerPrefs.SetString("multiplayer_name", multiplayer_name);
        PlayerPrefs.SetInt("SelectedBlockStyle", SelectedBlockStyle);
        // Writes all pending preference changes to disk.
        PlayerPrefs.Save();
    }


    public static string TranslateBool(bool b)
    {
        if (b)
        {
            return "On";
        }
        else
        {
            return "Off";
        }
    }


    /// <summary>
    /// Uses exact float comparison, so only the five steps from 0.1 to 0.3 match and any other
    /// value shows Error. Lower thresholds need less tilt and are shown with more plus signs.
    /// </summary>
    public static string Translate_GS_Sensivity(float sensivity)
    {
        if (sensivity == 0.1f)
        {
            return "++";
        }
        else
        if (sensivity == 0.15f)
        {
            return "+";
        }
        else
        if (sensivity == 0.20f)
        {
            return "/";
        }
        else
        if (sensivity == 0.25f)
        {
            return "-";
        }
        else
        if (sensivity == 0.3f)
        {
            return "--";
        }
        else
        {
            return "Error";
        }
    }

    /// <summary>
    /// Sideways device tilt, which PlayerController compares against GS_Sensivity.
    /// </summary>
    public static float GetTilt()
    {
        return Input.acceleration.x;
    }

}
