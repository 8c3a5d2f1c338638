/*
 * Runs one shop button for a playable character in the same way as the block-style button. The
 * Characters manager sets its ID, price, name, sprite and UnlockStatus, and the button shows that
 * status as text and colours. A press on a locked character spends Settings.Coins and has the
 * manager record and save the unlock. A press on an unlocked character demotes the previously
 * selected CharacterButton and stores the choice in the manager's SelectedCharacter, which is
 * saved through SaveCharacters rather than Settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterButton : MonoBehaviour {

    [SerializeField]
    private Text CharacterNameText, CharacterStatusText;
    [SerializeField]
    private Image CharacterImage, ButtonImage;
    private Characters myManager;
    private UnlockStatus status;
    /// <summary>
    /// ID passed to the manager's UnlockCharacter and written as SelectedCharacter.
    /// </summary>
    private int myID;
    private int CharacterPrice;
    
    public void SetManager(Characters myManager) { this.myManager = myManager; }
    public void SetID(int id) { myID = id; }
    public void SetStatus(UnlockStatus newstatus) { status = newstatus; UpdateStatusText(); }
    public void SetPrice(int price) { CharacterPrice = price; UpdateStatusText(); }
    public void SetName(string name) { CharacterNameText.text = name; }
    public UnlockStatus GetStatus() { return status; }
    public void UpdateStatusText()
    {
        switch (status)
        {
            case UnlockStatus.LOCKED:
                CharacterStatusText.text = "Locked\nCosts: " + CharacterPrice;
                ButtonImage.color = Color.white;
                // The comparison is inclusive. With 30 coins, a price of 30 shows green and a
                // price of 31 shows red.
                if (Settings.Coins >= CharacterPrice) CharacterStatusText.color = Color.green;
                else CharacterStatusText.color = Color.red;
                break;
            case UnlockStatus.UNLOCKED:
                CharacterStatusText.text = "Unlocked";
                CharacterStatusText.color = Color.green;
                ButtonImage.color = Color.white;
                break;
            case UnlockStatus.SELECTED:
                CharacterStatusText.text = "Selected";
                CharacterStatusText.color = Color.green;
                ButtonImage.color = Color.cyan;
                break;
        }
    }
    public void SetSprite(Sprite sprite) { CharacterImage.sprite = sprite; }

    public void ButtonPressed()
    {
        switch (status)
        {
            case UnlockStatus.LOCKED:
                // Unlock
                if (Settings.Coins >= CharacterPrice)
                {
                    Settings.Coins -= CharacterPrice;
                    MenuNavigation.UpdateCoinDisplays();
                    myManager.UnlockCharacter(myID);
                    myManager.SaveCharacters();
                    Settings.Save();
                    // Set directly, so UpdateStatusText is called explicitly after the coin and
                    // achievement updates.
                    status = UnlockStatus.UNLOCKED;
                    Util.UpdateButtons();
                    Util.UnlockAchievement("ACHIEVEMENT_ID_CHARACTER_UNLOCK");
                    UpdateStatusText();
                }
                break;
            case UnlockStatus.UNLOCKED:
                // Set Selected
                foreach (CharacterButton b in FindObjectsOfType<CharacterButton>()) if (b.status == UnlockStatus.SELECTED) b.SetStatus(UnlockStatus.UNLOCKED);
                SetStatus(UnlockStatus.SELECTED);
                myManager.SelectedCharacter = myID;
                myManager.SaveCharacters();
                break;
            case UnlockStatus.SELECTED:
                break;
        }
    }
}
