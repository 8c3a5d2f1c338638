/*
 * Helpers called from the UI: SetMoney overwrites the stored coin count, and ResetAll clears saved
 * character unlocks through the Characters component on the object named CharacterManager.
 */
using UnityEngine;

public class Functions : MonoBehaviour {
// a little script that is used for functions that are called via GUI only, also debug things
    public int CoinWishAmount;
	public void SetMoney(int money) {
		PlayerPrefs.SetInt("Current_Coins", money);
	}

    public void ResetAll() {

        GameObject characterManager = GameObject.Find("CharacterManager");
        Characters characters = characterManager.GetComponent<Characters>();

        characters.ResetCharacters();
   }
}
