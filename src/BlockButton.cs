/*
 * Runs one shop button for a block style. WallSpawn sets its ID, price, name, sprite and
 * UnlockStatus through the setters, and the button shows that status as text and colours. A press
 * on a locked style spends coins and saves the unlock through the manager and Settings. A press on
 * an unlocked style demotes the other selected BlockButton and stores the choice in
 * Settings.SelectedBlockStyle. SetStatus and SetPrice each redraw using the other's current value,
 * so set both before trusting the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockButton : MonoBehaviour {

    [SerializeField]
    private Text BlockNameText, BlockStatusText;
    [SerializeField]
    private Image BlockImage, ButtonImage;
    private WallSpawn myManager;
    private UnlockStatus status;
    /// <summary>
    /// Index into myManager.blocks. The unlock writes to this entry, so it must match the manager's
    /// list order.
    /// </summary>
    private int myID;
    private int BlockStylePrice;

    public void SetManager(WallSpawn myManager) { this.myManager = myManager; }
    public void SetID(int id) { myID = id; }
    public void SetStatus(UnlockStatus newstatus) { status = newstatus; UpdateStatusText(); }
    public void SetPrice(int price) { BlockStylePrice = price; UpdateStatusText(); }
    public void SetName(string name) { BlockNameText.text = name; }
    public UnlockStatus GetStatus() { return status; }
    public void UpdateStatusText()
    {
        switch (status)
        {
            case UnlockStatus.LOCKED:
                BlockStatusText.text = "Locked\nCosts: " + BlockStylePrice;
                ButtonImage.color = Color.white;
                // The affordability colour is worked out only when drawn. For example, with 50
                // coins a price of 40 shows green and a price of 60 shows red.
                if (Settings.Coins >= BlockStylePrice) BlockStatusText.color = Color.green;
                else BlockStatusText.color = Color.red;
                break;
            case UnlockStatus.UNLOCKED:
                BlockStatusText.text = "Unlocked";
                BlockStatusText.color = Color.green;
                ButtonImage.color = Color.white;
                break;
            case UnlockStatus.SELECTED:
                BlockStatusText.text = "Selected";
                BlockStatusText.color = Color.green;
                ButtonImage.color = Color.cyan;
                break;
        }
    }
    public void SetSprite(Sprite sprite) { BlockImage.sprite = sprite; }

    public void ButtonPressed()
    {
        switch (status)
        {
            case UnlockStatus.LOCKED:
                // Unlock
                if (Settings.Coins >= BlockStylePrice)
                {
                    Settings.Coins -= BlockStylePrice;
                    MenuNavigation.UpdateCoinDisplays();
                    myManager.blocks[myID].unlocked = true;
                    myManager.SaveBlocks();
                    Settings.Save();
                    // status is assigned directly rather than through SetStatus, so the text is
                    // redrawn explicitly at the end.
                    status = UnlockStatus.UNLOCKED;
                    Util.UpdateButtons();
                    Util.UnlockAchievement("ACHIEVEMENT_ID_BLOCK_UNLOCK");

                    UpdateStatusText();
                }
                break;
            case UnlockStatus.UNLOCKED:
                // Set Selected
                foreach (BlockButton b in FindObjectsOfType<BlockButton>()) if (b.status == UnlockStatus.SELECTED) b.SetStatus(UnlockStatus.UNLOCKED);
                SetStatus(UnlockStatus.SELECTED);
                Settings.SelectedBlockStyle = myID;
                Settings.Save();
                break;
            case UnlockStatus.SELECTED:
                break;
        }
    }
}
