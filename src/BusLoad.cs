/*
 * Applies the saved paint or skin to the bus material in the driving scene. In other scenes it
 * disables driving and camera control and spins the bus as a display.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BusLoad : MonoBehaviour {
	[SerializeField] protected Vehicles vehicles;
	[SerializeField] protected Material skinMaterial;
	[SerializeField] protected int index;

	//=================================================================================//
	//-------------------------------------Metodos-------------------------------------//
	//=================================================================================//
	void Awake ()
	{
		// In build index 2 this component disables itself after loading, which also stops the spin
		// in Update.
		if(SceneManager.GetActiveScene().buildIndex != 2) {
			GetComponent<CameraBehaviour>().enabled = false;
			GetComponent<BusBehaviour>().enabled = false;
		} else {
			Load();
			enabled = false;
		}
	}

	void Load ()
	{
		// The key is the bus index plus "_Skin", e.g. "3_Skin". A colour match clears the texture,
		// a skin match sets white plus the texture, and later matches overwrite earlier ones.
		if(PlayerPrefs.HasKey(index + "_Skin")) {
			foreach(Colors c in vehicles.colors) {
				if(PlayerPrefs.GetString(index + "_Skin") == c.name) {
					skinMaterial.color = c.color;
					skinMaterial.mainTexture = null;
				}
			}

			foreach(Bus.Skins b in vehicles.bus[index].skins) {
				if(PlayerPrefs.GetString(index + "_Skin") == b.name) {
					skinMaterial.color = Color.white;
					skinMaterial.mainTexture = b.skin;
				}
			}
		} else {
			skinMaterial.color = Color.white;
		}
	}

	void Update ()
	{
		// Turns 10 degrees per second about Y.
		transform.localEulerAngles += new Vector3(0, 10 * Time.deltaTime, 0);
	}
}
