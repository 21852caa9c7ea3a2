/*
 * Trigger zone that ends a trip for the object tagged "Player". On entry it disables that object's
 * CameraBehaviour, moves the main camera to a fixed point and hides the turn button. While the
 * player stays inside, it shows help text and swaps the hand-brake button for the door button.
 * With the hand brake on and the door open, it adds money and xp to the saved totals once. On exit
 * it restores the camera and turn button; after a concluded trip it re-enables every StartTravel
 * and deactivates itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndTravel : MonoBehaviour {

    public Transform newPositionCamera;
    [System.NonSerialized]
    public int money;
    [System.NonSerialized]
    public int xp;

    Controllers controller;
    BusBehaviour bus;

    StartGame saveGame;

    /// <summary>
    /// Set once the reward is paid, so OnTriggerStay, which runs every frame, cannot pay twice;
    /// cleared again when the player leaves.
    /// </summary>
    bool concluded;

    StartTravel[] starts;

    /// <summary>
    /// One entry per line of the language file; only indices 12 and 13 are read here, so the file
    /// needs at least 14 lines.
    /// </summary>
    List<string> texts;

    private void Awake()
    {
        // Carregando arquivo de com todos os Textos em Inglês, Espanhol e Português:
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            // Any system language other than Portuguese or Spanish falls back to English; the text
            // is split on '\n' only.
            TextAsset doc = Resources.Load("gaming_portuguese") as TextAsset;
            texts = new List<string>(doc.text.Split('\n'));
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            TextAsset doc = Resources.Load("gaming_spanish") as TextAsset;
            texts = new List<string>(doc.text.Split('\n'));
        }
        else
        {
            TextAsset doc = Resources.Load("gaming_english") as TextAsset;
            texts = new List<string>(doc.text.Split('\n'));
        }

        controller = FindObjectOfType<Controllers>();

        saveGame = FindObjectOfType<StartGame>();

        // Gathered once in Awake, so only StartTravel objects active at that moment are in the
        // array that gets re-enabled on exit.
        starts = FindObjectsOfType<StartTravel>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Turned back on in OnTriggerExit; while it is off, the camera stays at
            // newPositionCamera and only turns to look at the player.
            other.GetComponent<CameraBehaviour>().enabled = false;
            // Cached here because OnTriggerStay reads doorValue from it every frame.
            bus = other.GetComponent<BusBehaviour>();

            Camera.main.transform.position = newPositionCamera.position;

            controller.turn_Button.gameObject.SetActive(false);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Camera.main.transform.LookAt(other.transform);

            // Message 12 only when brake off, door closed and not concluded; message 13 only when
            // all three are true; every other mix clears the text.
            if (controller.isBrakeHand == false && bus.doorValue == false && concluded == false)
            {
                controller.help_Text.text = texts[12];
            }
            else if (controller.isBrakeHand == true && bus.doorValue == true && concluded == true)
            {
                controller.help_Text.text = texts[13];
            }
            else
            {
                controller.help_Text.text = string.Empty;
            }

            

            // Until the reward is paid, an applied hand brake hides the brake button and shows the
            // door button.
            if (controller.isBrakeHand == true)
            {
                if (concluded == false)
                {
                    controller.brakeHand_Button.gameObject.SetActive(false);
                    controller.door_Button.gameObject.SetActive(true);
                }

                

                // Example: saved Money 100 and money 30 give 130, which goes to Save and then to
                // PlayerPrefs.
                if (concluded == false && bus.doorValue == true)
                {
                    int m_money = PlayerPrefs.GetInt("Money");
                    int m_xp = PlayerPrefs.GetInt("XP");


                    m_money += money;
                    m_xp += xp;

                    saveGame.Save(m_money, m_xp, null);

                    // Zeroed after use, so any later payout from this zone adds nothing unless
                    // money and xp are set again.
                    money = 0;
                    xp = 0;

                    PlayerPrefs.SetInt("Money", m_money);
                    PlayerPrefs.SetInt("XP", m_xp);

                    // Removes the three travel keys once the reward has been written.
                    PlayerPrefs.DeleteKey("IsTraveling");
                    PlayerPrefs.DeleteKey("Money_Travel");
                    PlayerPrefs.DeleteKey("XP_Travel");

                    concluded = true;
                }
            }
            else
            {
                // After payout, releasing the hand brake brings back the turn button.
                if (concluded == true)
                {
                    controller.turn_Button.gameObject.SetActive(true);
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<CameraBehaviour>().enabled = true;
            controller.turn_Button.gameObject.SetActive(true);
            controller.help_Text.text = string.Empty;

            // Only a concluded exit re-enables the StartTravel objects and switches this zone off;
            // leaving without paying keeps the zone active.
            if (concluded == true)
            {
                for (int i = 0; i < starts.Length; i++)
                {
                    starts[i].gameObject.SetActive(true);
                }

                gameObject.SetActive(false);
                concluded = false;
            }
        }
    }
}
