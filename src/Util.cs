/*
 * Small shared helpers: a platform check for Android and iPhone, achievement unlocking that
 * reports only on those platforms, and a refresh of every shop button in the scene.
 */
using UnityEngine;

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
