/*
 * Holds inspector-assigned UI texts for a destination name, money and XP.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTravel : MonoBehaviour {

	public Text nameDestiny;
	public Text money;
	public Text xp;
}
