/*
 * Fills the mini-map, graphics and controls labels from the first three lines of the language text
 * file for the system language. Any language other than Portuguese or Spanish uses the English
 * file.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguageGaming : MonoBehaviour {
	[Header ("Mini Map")]
	public Text map_Text;
	public Text graphics_Text;
	public Text controls_Text;

	//=================================================================================//
	//-------------------------------------Metodos-------------------------------------//
	//=================================================================================//
	void Awake ()
	{
		List<string> texts;

		if(Application.systemLanguage == SystemLanguage.Portuguese) {
			TextAsset txt = Resources.Load("gaming_portuguese") as TextAsset;
			texts = new List<string>(txt.text.Split(new[] { '\n' }));
		} else if(Application.systemLanguage == SystemLanguage.Spanish) {
			TextAsset txt = Resources.Load("gaming_spanish") as TextAsset;
			texts = new List<string>(txt.text.Split(new[] { '\n' }));
		} else {
			TextAsset txt = Resources.Load("gaming_english") as TextAsset;
			texts = new List<string>(txt.text.Split(new[] { '\n' }));
		}

		MiniMap(texts);
	}

	void MiniMap (List<string> texts)
	{
		// Line order in the file decides which label gets which text.
		map_Text.text = texts[0];
		graphics_Text.text = texts[1];
		controls_Text.text = texts[2];
	}
}
