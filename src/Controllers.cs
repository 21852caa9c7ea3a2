/*
 * Holds the player's input and vehicle switches as public state that the bus, the camera and the
 * gas station read and write. UI buttons call its public methods to set brake, gear, throttle,
 * camera, horn, lights and the engine switch. Update eases throttle and the arrow steering, then
 * sums steering from the arrows, the steering wheel widget and the keyboard axis. Turning the
 * engine off also clears the lights and the handbrake and swaps their sprites.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Controllers : MonoBehaviour {
	[NonSerialized] public float horizontal;
	[NonSerialized] public float vertical;

	#region ON/OFF
	[NonSerialized] public bool isTurn;
	[NonSerialized] public bool isBrake;
	[NonSerialized] public bool isBrakeHand;
	[NonSerialized] public bool light;
	/// <summary>
	/// Index into BusBehaviour.torque.
	/// </summary>
	[NonSerialized] public int marcha;
	[NonSerialized] public int indexCam;
	[NonSerialized] public float touchX;
    [NonSerialized] public float touchY;
	#endregion

	Touch initTouch = new Touch();

	[NonSerialized] public AudioSource horn;

    [Header ("Door")]
    public Button door_Button;

	//=================================================================================//
	//-------------------------------------BUTTONS-------------------------------------//
	//=================================================================================//
	[Header ("Brake Hand")]
	// Handbrake Vars
	[SerializeField] public Button brakeHand_Button;
	[SerializeField] public Sprite brakeHand_On;
	[SerializeField] public Sprite brakeHand_Off;
	// CarOnOff
	[Header ("Turn On Off")]
	[SerializeField] public Button turn_Button;
	[SerializeField] public Sprite turn_On;
	[SerializeField] public Sprite turn_Off;

	// Light
	[Header ("Lights")]
	public Button light_Button;
	public Sprite light_On;
	public Sprite light_Off;
	float value_H;
	float value_V;

	// Texts
	[Header ("Others")]
    public Text help_Text;
	public Text speed_Text;
    public Text fuel_Text;
    public VolanteSystem volante;
    public Settings settings;

    /// <summary>
    /// Starts full at 100. BusBehaviour drains it and clamps it at 0.
    /// </summary>
    public float fuel = 100;

	bool isTouching;
	int valueArrow;

	//=================================================================================//
	//-------------------------------------Metodos-------------------------------------//
	//=================================================================================//
	void Start ()
	{
		help_Text.text = string.Empty;
        door_Button.gameObject.SetActive(false);
	}

	void Update ()
	{
		value_H = Mathf.MoveTowards(value_H, valueArrow, Time.deltaTime * 2);
		// value_H eases toward the last Arrow value at 2 units per second. All three steering
		// sources are then added and scaled by the sensitivity slider.
		horizontal = (value_H + volante.GetClampedValue() + Input.GetAxis("Horizontal")) * settings.sensitivity_Slider.value;
        vertical = Mathf.MoveTowards(vertical, value_V, Time.deltaTime * 2);
		Touchs();
	}

	public void Arrow ( int value )
	{
		valueArrow = value;
	}

	//Turn On or Off Car
	public void Turn ()
	{
        // With fuel left, this toggles the engine. With none, it only forces the off state.
        // Switching off calls BrakeHand after isTurn is false, which clears the handbrake.
        if(fuel != 0) {
            isTurn = !isTurn;
            if(isTurn) {
                turn_Button.image.sprite = turn_On;
            } else {
                light = false;
                light_Button.image.sprite = light_Off;
                turn_Button.image.sprite = turn_Off;
                BrakeHand();
            }
        } else {
            light = false;
            light_Button.image.sprite = light_Off;
            turn_Button.image.sprite = turn_Off;
            BrakeHand();
        }
    }

	// Freio
	public void Brake ( bool value )
	{
		isBrake = value;
	}
	// FreioMao
	public void BrakeHand ()
	{
		// The handbrake only toggles while the engine runs. Otherwise it is forced off.
		if(isTurn) {
			isBrakeHand = !isBrakeHand;
			if(isBrakeHand) {
				brakeHand_Button.image.sprite = brakeHand_On;
			} else {
				brakeHand_Button.image.sprite = brakeHand_Off;
			}
		} else {
			isBrakeHand = false;
			brakeHand_Button.image.sprite = brakeHand_Off;
		}
	}

	public void Marcha ( int value )
	{
		marcha = value;
	}

	public void Acelerador ( float value )
	{
		value_V = value;
	}

	public void SwitchCam ()
	{
		touchX = 0;
        touchY = 0;
		indexCam++;
		// Cycles 0 to 3 and back to 0. The touch angles reset so each view starts centred.
		if(indexCam > 3) {
			indexCam = 0;
		}
	}

	public void Touching ( bool value )
	{
		isTouching = value;
	}

	void Touchs ()
	{
		if(isTouching) {
			foreach(Touch toque in Input.touches) {
				if(toque.phase == TouchPhase.Began) {
					initTouch = toque;
				}
				if(toque.phase == TouchPhase.Moved) {
					// The offset is measured from where the finger first landed, not from the last
					// frame, so holding a finger away keeps the view turning. Moving 100 px right
					// gives x = -100 and raises touchX by 50 times the frame time each frame.
					float x = initTouch.position.x - toque.position.x;
					float y = initTouch.position.y - toque.position.y;

					touchY -= ( y * Time.deltaTime * 0.5f ) * -1;
					touchX += ( x * Time.deltaTime * 0.5f ) * -1;
				}
				if(toque.phase == TouchPhase.Ended) {
					initTouch = new Touch();
				}
			}
		}
	}

	public void Horn ( bool value )
	{
		if(value) {
			horn.Play();
		} else {
			horn.Stop();
		}
	}

	public void Lights ()
	{
		if(isTurn) {
			light = !light;
			if(light) {
				light_Button.image.sprite = light_On;
			} else {
				light_Button.image.sprite = light_Off;
			}
		}
	}
}
