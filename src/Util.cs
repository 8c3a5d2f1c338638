/*
 * Small shared helpers: a platform check for Android and iPhone, achievement unlocking that
 * reports only on those platforms, the highscore download, and a refresh of every shop button in
 * the scene.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class Util
{
    public static bool isMobile()
    {
        return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
    }

    public static void UnlockAchievement(string achievement)
    {
        if(isMobile())
        {
            Social.ReportProgress(achievement, 100.0f, (bool success) =>
            {
            });
        }
    }


    /// <summary>
    /// Fetches the six Classic and Arcade leaderboards (in GameManager.GameMode order), keeps each
    /// score that beats the stored highscore of its mode and calls answered once per leaderboard.
    /// </summary>
    public static void DownloadHighscores(System.Action answered)
    {
        string[] boards = { "CLASSIC_EASY", "CLASSIC_MIDDLE", "CLASSIC_HARD", "ARCADE_EASY", "ARCADE_MIDDLE", "ARCADE_HARD" };
        for (int i = 0; i < boards.Length; i++)
        {
            string key = "high_score_" + (GameManager.GameMode)i;
            Social.LoadScores("LEADERBOARD_ID_" + boards[i], (IScore[] scores) =>
            {
                foreach (IScore score in scores)
                {
                    if (score.value > PlayerPrefs.GetInt(key)) { PlayerPrefs.SetInt(key, (int)score.value); }
                }
                answered();
            });
        }
    }


    public static void UpdateButtons()
    {
        BlockButton[] list = GameObject.FindObjectsOfType<BlockButton>();
        foreach(BlockButton button in list)
        {
            // Block and character buttons are refreshed only while buyable; pickup buttons are
            // always redrawn.
            if(button.GetStatus() == UnlockStatus.LOCKED)
            {
                button.UpdateStatusText();
            }
        }

        PickupButton[] pickups = GameObject.FindObjectsOfType<PickupButton>();
        foreach(PickupButton pickup in pickups)
        {
            pickup.RedrawButton();
        }


        CharacterButton[] chars = GameObject.FindObjectsOfType<CharacterButton>();
        foreach(CharacterButton button in chars)
        {
            if (button.GetStatus() == UnlockStatus.LOCKED)
            {
                button.UpdateStatusText();
            }
        }
    }
}
