using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LanguageDealership : MonoBehaviour
{
    public Text money_Text, xp_Text, fuel_Text, watchVideo_Text, switchSkin_Text, roullet_Text, settings_Text, quit_Text;
    public Text buy_Text, return_Text, panelSkins_Text, colors_Text, skins_Text, mySkins_Text, price_Text, buySkin_Text;

    private void Start()
    {
        // Every branch below replaces this empty list, so it is never passed to SetTexts as it is.
        List<string> texts = new List<string>();

        if(Application.systemLanguage == SystemLanguage.Portuguese)
        {
            TextAsset textFile = (TextAsset)Resources.Load("dealership_portuguese");
            texts = new List<string>(textFile.text.Split('\n'));
        }
        else if(Application.systemLanguage == SystemLanguage.Spanish)
        {
            TextAsset textFile = (TextAsset)Resources.Load("dealership_spanish");
            texts = new List<string>(textFile.text.Split('\n'));
        }
        else
        {
            TextAsset textFile = (TextAsset)Resources.Load("dealership_english");
            texts = new List<string>(textFile.text.Split('\n'));
        }

        SetTexts(texts);
    }

    /// <summary>
    /// The field order here must match the line order in every language file; a missing line makes
    /// the indexer throw.
    /// </summary>
    void SetTexts(List<string> texts)
    {
        money_Text.text = texts[0];
        xp_Text.text = texts[1];
        fuel_Text.text = texts[2];
        watchVideo_Text.text = texts[3];
        switchSkin_Text.text = texts[4];
        roullet_Text.text = texts[5];
        settings_Text.text = texts[6];
        quit_Text.text = texts[7];
        buy_Text.text = texts[8];
        return_Text.text = texts[9];
        panelSkins_Text.text = texts[10];
        colors_Text.text = texts[11];
        skins_Text.text = texts[12];
        mySkins_Text.text = texts[13];
        price_Text.text = texts[14];
        buySkin_Text.text = texts[15];
    }
}
