using UnityEngine;
using System;

/// <summary>
/// Language manager.
/// Holds the menu strings for each language that you add.
/// </summary>
public class Language : MonoBehaviour {
	
	/// <summary>
	/// Serializable so the language list can be edited in the inspector.
	/// </summary>
	[Serializable]
	public class Define {
		public String language_name;
		public String start_button;
		public String shop_button;
		public String back_button;
		public String leave_button;
		
		public String difficulty_easy;
		public String difficulty_middle;
		public String difficulty_hard;
		
		public String gamemode_classic;
		public String gamemode_arcade;
	}
	
	// list of languages
	public Define[] Languages;
	
	// current selected language
	public static Define CurrentLanguage;
}
