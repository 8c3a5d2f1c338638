/*
 * Keeps the list of playable characters and mirrors their unlock flags and the selected index in
 * player preferences. LoadCharacters fills the in-memory flags from stored keys, SaveCharacters
 * writes them back, and UnlockCharacter sets one flag and then saves. Keys are built from
 * CharacterName, so two characters with the same name share one stored flag.
 */
using UnityEngine;

public class Characters: MonoBehaviour {
	[System.Serializable]
	public class CharacterDefine {
		public string CharacterName;
		public int Costs;
		public Sprite ShopSprite;
		public bool unlockable = true;

		public AudioClip PlayerSpecificMusic;
		public bool unlocked;
		public AnimationClip walkanim;
		public AnimationClip idleanim;
		public AnimationClip jumpanim;
		public AnimationClip deathanim;
	}


    public CharacterDefine[] AllCharacters;

    public int SelectedCharacter;

    public void LoadCharacters() {
        CharacterDefine[] tempcharacter = new CharacterDefine[AllCharacters.Length];

        for (int i = 0; i < AllCharacters.Length; i++) {
            CharacterDefine character = AllCharacters[i];
            // Free characters are always unlocked and their stored key is ignored; for the others
            // a missing key reads as 0, meaning locked.
            if (character.Costs == 0) {
                character.unlocked = true;
                tempcharacter[i] = character;

            } else {
                if (PlayerPrefs.GetInt("character_" + character.CharacterName) == 0) {
                    character.unlocked = false;
                } else {
                    character.unlocked = true;
                }

                tempcharacter[i] = character;
            }
        }
        AllCharacters = tempcharacter;
        // A missing key yields 0, the first character.
        SelectedCharacter = PlayerPrefs.GetInt("selected_character");
    }

    public void SaveCharacters() {

        for (int i = 0; i < AllCharacters.Length; i++) {
            CharacterDefine character = AllCharacters[i];

            if (character.unlocked) {
                PlayerPrefs.SetInt("character_" + character.CharacterName, 1);
            } else {
                PlayerPrefs.SetInt("character_" + character.CharacterName, 0);
            }
        }


        // An out-of-range selection is stored as 0 rather than kept.
        if (SelectedCharacter >= AllCharacters.Length || SelectedCharacter < 0) {
            PlayerPrefs.SetInt("selected_character", 0);
        } else {
            PlayerPrefs.SetInt("selected_character", SelectedCharacter);
        }
    }


    /// <summary>
    /// Only writes preferences; the in-memory unlocked flags stay as they are until LoadCharacters
    /// runs again, and calling SaveCharacters before that would restore them.
    /// </summary>
    public void ResetCharacters() {



        for (int i = 0; i < AllCharacters.Length; i++) {

            CharacterDefine character = AllCharacters[i];

            PlayerPrefs.SetInt("character_" + character.CharacterName, 0);
        }
        PlayerPrefs.SetInt("selected_character", 0);
    }

    public void UnlockCharacter(int id) {
        CharacterDefine[] tempcharacter = new CharacterDefine[AllCharacters.Length];

        for (int i = 0; i < AllCharacters.Length; i++) {
            CharacterDefine character = AllCharacters[i];
            // An id outside the array unlocks nothing, but the save below still runs.
            if (i == id) {
                character.unlocked = true;
            }

            tempcharacter[i] = character;
        }
        AllCharacters = tempcharacter;
        SaveCharacters();
    }

}
