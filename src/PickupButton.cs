/*
 * Shows one upgradable pickup in the shop and buys its next level. The price at level L is L × 20
 * coins, so level 2 of 5 costs 40; at max level the price is hidden and the button turns cyan. A
 * purchase checks the level and coins, deducts the price, raises the level in the manager, saves,
 * and asks Util to refresh the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickupButton : MonoBehaviour
{
	[SerializeField]
	private Text PickupNameText;
	[SerializeField]
	private Text PickupLevelText;
	[SerializeField]
	private Text PickupCostText;
	[SerializeField]
	private Image PickupImage;
	[SerializeField]
	private Image ButtonImage;
	[SerializeField]
	private Image CoinImage;
	
	/// <summary>
	/// RedrawButton reads mydefine, while ButtonPressed writes the level through myManager and
	/// myID, so all three setters must run before a press.
	/// </summary>
	private Pickup.Define mydefine;
	private Pickup myManager;
	private int myID;

	public void SetDefine(Pickup.Define define)
	{
		this.mydefine = define;
		this.RedrawButton();
	}
	
	public void SetManager(Pickup pickup)
	{
		this.myManager = pickup;
	}
	
	public void SetID(int id)
	{
		this.myID = id;
	}
	
	public void RedrawButton()
	{
		this.PickupImage.sprite = this.mydefine.PickupSprite;
		this.PickupNameText.text = this.mydefine.PickupName;
		if (this.mydefine.pickup_level >= this.mydefine.max_pickup_level)
        {
			this.PickupLevelText.text = "Max";
			this.PickupCostText.gameObject.SetActive(false); this.CoinImage.gameObject.SetActive(false);
			
			this.PickupCostText.color = Color.white;
			this.PickupLevelText.color = Color.white;
			this.PickupNameText.color = Color.white;
			this.ButtonImage.color = Color.cyan;
        }
        else
        {
			this.PickupLevelText.text = this.mydefine.pickup_level + " / " + this.mydefine.max_pickup_level;
			this.PickupCostText.gameObject.SetActive(true); this.CoinImage.gameObject.SetActive(true);
			this.ButtonImage.color = Color.white;
			this.PickupCostText.text = (this.mydefine.pickup_level*20) + " x";
			
			// Colors are computed only at redraw time, so they go stale if coins change without a
			// redraw.
			if (Settings.Coins >= this.mydefine.pickup_level * 20)
			{ // can affort
				this.PickupCostText.color = Color.green;
				this.PickupLevelText.color = Color.green;
				this.PickupNameText.color = Color.green;
			}
			else
			{
				this.PickupCostText.color = Color.red;
				this.PickupLevelText.color = Color.red;
				this.PickupNameText.color = Color.red;
			}
        }
	}
	
	public void ButtonPressed()
	{
		// A pickup at level 0 costs 0 × 20 = 0 coins.
		if (this.mydefine.pickup_level < this.mydefine.max_pickup_level && Settings.Coins >= this.mydefine.pickup_level * 20)
		{
			Settings.Coins -= (this.mydefine.pickup_level * 20);
			MenuNavigation.UpdateCoinDisplays();
			this.myManager.Pickups[this.myID].pickup_level++;
			this.myManager.SavePickups ();
			Settings.Save();
			
			// unlock buy achievement
			Util.UnlockAchievement("YOUR_BUY_ACHIEVEMENT_ID");
			
			// Util.UpdateButtons presumably redraws this and the other buttons after the level and
			// coin changes.
			Util.UpdateButtons();
		}
	}
}
