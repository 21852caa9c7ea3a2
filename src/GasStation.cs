/*
 * Shows refuelling prompts while the player bus stands in this trigger. Once the engine is off, it
 * opens the fuel purchase panel after a delay and then pauses the game. The texts come from the
 * language file picked by system language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GasStation : MonoBehaviour {
	Controllers controller;
	FuelController fuelController;
	List<string> texts;
	bool isShow;

	//=================================================================================//
	//-------------------------------------Metodos-------------------------------------//
	//=================================================================================//
	void Awake ()
	{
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

		controller = FindObjectOfType<Controllers>();
		fuelController = FindObjectOfType<FuelController>();
	}

	void OnTriggerStay (Collider other)
	{
        if (other.CompareTag ("Player")) {
			// Under 2 km/h with fuel at most 95, the refuel prompt shows. A fuller tank or a
			// moving bus gets a different line.
			if(other.GetComponent<BusBehaviour>().speed < 2) {
				if(controller.fuel <= 95) {
					controller.help_Text.text = texts[3];
					// isShow stops a new coroutine from starting every physics step. It only
					// clears when the bus leaves the trigger.
					if(!controller.isTurn && !isShow) {
						StartCoroutine(StopVehicle());
					}
				} else {
					controller.help_Text.text = texts[9];
				}
			} else {
				controller.help_Text.text = texts[10];
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
        if (other.CompareTag ("Player")) {
			isShow = false;
			controller.help_Text.text = string.Empty;
		}
	}

	IEnumerator StopVehicle ()
	{
		int money = PlayerPrefs.GetInt("Money");
		isShow = true;
		
		// Money is read before the 3 second wait. The panel then moves to local x 0, keeping its
		// y, and the game is muted and frozen through timeScale.
		yield return new WaitForSeconds(3f);

		fuelController.controller = controller;
		fuelController.SpawnButtons(money);
		fuelController.gameObject.transform.localPosition = new Vector3
		(
			0,
			fuelController.gameObject.transform.localPosition.y
		);
		
		controller.help_Text.text = string.Empty;
		AudioListener.volume = 0;
		Time.timeScale = 0;
	}
}
