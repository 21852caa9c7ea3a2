using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class EnteringDealership : MonoBehaviour
{
    public Transform savePosition;
    Controllers controller;
    StartGame startGame;

    List<string> texts;

    private void Awake()
    {
        if(Application.systemLanguage == SystemLanguage.Portuguese)
        {
            TextAsset textFile = (TextAsset)Resources.Load("gaming_portuguese");
            // Each line of the file is one entry, read by index below, so the file needs at least
            // five lines.
            texts = new List<string>(textFile.text.Split('\n'));
        }
        else if(Application.systemLanguage == SystemLanguage.Spanish)
        {
            TextAsset textFile = (TextAsset)Resources.Load("gaming_spanish");
            texts = new List<string>(textFile.text.Split('\n'));
        }
        else
        {
            TextAsset textFile = (TextAsset)Resources.Load("gaming_english");
            texts = new List<string>(textFile.text.Split('\n'));
        }

        // Both lookups run once in Awake, so a Controllers and a StartGame object must already
        // exist in the scene.
        controller = FindObjectOfType<Controllers>();
        startGame = FindObjectOfType<StartGame>();
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            controller.help_Text.text = texts[3];

            if(!controller.isTurn)
            {
                controller.help_Text.text = texts[4];
                startGame.Save(PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("XP"), savePosition);
                SceneManager.LoadScene(3);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            controller.help_Text.text = string.Empty;
        }
    }
}
