/*
 * Trigger zone at a travel start point. Awake loads a line-per-entry text table chosen by the
 * system language. When the player enters, the main camera moves to a fixed point and follows the
 * player. A hint shows until the hand brake is on; after that the door button appears. Once the
 * bus door is open, OpenTravels waits four seconds, hands this zone's travels to SelectTravel,
 * builds its buttons and shows its panel. Leaving the zone restores the controls, and it hides the
 * start objects if a trip is saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartTravel : MonoBehaviour
{
    public Travels travels;
    public Transform newPositionCamera;
    public SelectTravel selectTravel;
    public GameObject[] starts;

    Controllers controller;
    bool showMenu;
    List<string> texts;

    void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            TextAsset textData = (TextAsset)Resources.Load("gaming_portuguese");
            // Each line becomes one entry; index 12 is read as the hand-brake hint below.
            texts = new List<string>(textData.text.Split('\n'));
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            TextAsset textData = (TextAsset)Resources.Load("gaming_spanish");
            texts = new List<string>(textData.text.Split('\n'));
        }
        else
        {
            TextAsset textData = (TextAsset)Resources.Load("gaming_english");
            texts = new List<string>(textData.text.Split('\n'));
        }
        controller = FindObjectOfType<Controllers>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The player's camera script is turned off so it does not override the fixed camera
            // position.
            other.GetComponent<CameraBehaviour>().enabled = false;
            Camera.main.transform.position = newPositionCamera.position;
            controller.turn_Button.gameObject.SetActive(false);
            // showMenu allows the travel menu to open once for each entry into the zone.
            showMenu = true;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Camera.main.transform.LookAt(other.transform);
            // The hint shows only while the brake is off and the menu has not yet been opened.
            controller.help_Text.text = (!controller.isBrakeHand && showMenu) ? texts[12] : string.Empty;
            if (controller.isBrakeHand && showMenu)
            {
                controller.door_Button.gameObject.SetActive(true);
                controller.brakeHand_Button.gameObject.SetActive(false);
                // This is checked on every trigger-stay step, but the coroutine clears showMenu
                // before its first yield, so only one coroutine starts.
                if (other.GetComponent<BusBehaviour>().doorValue)
                {
                    StartCoroutine(OpenTravels());
                }
            }
        }
    }    
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<CameraBehaviour>().enabled = true;
            controller.help_Text.text = string.Empty;
            controller.turn_Button.gameObject.SetActive(true);

            // Start objects are hidden only when a trip is saved, so they stay while no trip is
            // active.
            if (PlayerPrefs.HasKey("IsTraveling"))
            {
                for (int i = 0; i < starts.Length; i++)
                {
                    starts[i].SetActive(false);
                }
            }
        }
    }

    IEnumerator OpenTravels()
    {
        showMenu = false;
        yield return new WaitForSeconds(4f);

        selectTravel.travels = travels;
        selectTravel.SpawnTravels();
        // A local position of zero brings the panel into view.
        selectTravel.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
    }
}
