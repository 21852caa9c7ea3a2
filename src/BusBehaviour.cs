/*
 * Drives the bus and its cockpit from the shared Controllers input. FixedUpdate turns that input
 * into wheel steering, motor torque and brake torque, then copies each WheelCollider pose onto its
 * matching wheel mesh. Update writes the speed and fuel text, turns the steering wheel and gauge
 * needles, and runs the sounds, shader emission and lights. Controllers is shared state: this
 * class reads its input flags and also writes back fuel, isTurn and the help text. Start must run
 * before Update, since every frame method uses the controller found there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CameraBehaviour))]
[RequireComponent(typeof(BusLoad))]
public class BusBehaviour : MonoBehaviour {
	//=================================================================================//
	//--------------------------------------WHEELS-------------------------------------//
	//=================================================================================//

	//Half		-	0,5f
	//Complete	-	1f
	//---------------------------WHEELS COLLIDERS---------------------------//
	[Header ("Wheels")]
	public List<WheelCollider> wheels_Colliders;
	/// <summary>
	/// Must line up index for index with wheels_Colliders. Indexes 0 and 1 are the steered front
	/// wheels, and every index from 2 up is driven and braked.
	/// </summary>
	public List<Transform> wheels_Transforms;
	//Values
	[Header ("Settings")]
	[SerializeField] protected Rigidbody rb;
	[SerializeField] protected Transform centerOfMass;
	[SerializeField] protected float maxSpeed;
	/// <summary>
	/// Whole km/h, recomputed each physics step. It is read by the speed gauge, the engine pitch
	/// and the gas station.
	/// </summary>
	[NonSerialized] public float speed;
	/// <summary>
	/// Indexed by controller.marcha and scaled by the vertical input. Gear 0 gives 750 and gear 1
	/// gives -250, so half throttle in gear 1 applies -125 to each driven wheel.
	/// </summary>
	public List<float> torque = new List<float> { 750, -250 };//Marcha Parada e Ré

	[Range (2000, 20000)][SerializeField] protected float brakeForce = 5000;

	//=================================================================================//
	//--------------------------------------LIGHTS-------------------------------------//
	//=================================================================================//
	[Header ("Lights")]
	[SerializeField] protected Light frontalLeftLight;
	[SerializeField] protected Light frontalRightLight;
	[SerializeField] protected Light rearLeftLight;
	[SerializeField] protected Light rearRightLight;
	//---------------------SOUNDS--------------------//
	[Header ("Sounds")]
	[SerializeField] protected AudioSource onEngine;
	[SerializeField] protected AudioSource offEngine;
	[SerializeField] protected AudioSource brake;
	[SerializeField] protected AudioSource brakeHand;
	[SerializeField] protected AudioSource engine;
	[SerializeField] protected AnimationCurve engineSound;
	[SerializeField] protected AudioSource horn;
	/// <summary>
	/// Position on the engineSound curve. It eases toward 1 in the cockpit view and toward 0.7 in
	/// the other views.
	/// </summary>
	float soundValueEngine;

	//=================================================================================//
	//-----------------------------------INTERFACE-------------------------------------//
	//=================================================================================//
	//---------------------ARROWS--------------------//
	[Header ("Fuel")]
	//Fuel
	[SerializeField] protected Transform arrowFuel;
	[SerializeField] protected float arrowFuel_MaxAngle;
	float distance;
	bool onFuel;

	//---------------------EMISSION--------------------//
	[Header ("Emission")]
	[SerializeField] protected Material panel;
	[SerializeField] protected Material light;
	//---------------------EMISSION CURVE--------------------//
	[SerializeField] protected AnimationCurve emissionLoop;
	/// <summary>
	/// Time since the current turn signal started. It feeds the emissionLoop curve and drops back
	/// to 0 when steering is centred or the engine is off.
	/// </summary>
	float valueArrow;

	//---------------------OTHERS--------------------//
	[Header ("Others")]
	//Volant
	[SerializeField] protected Transform volante;
	[SerializeField] protected float angleFactor;
	[Range (90, 540)] [SerializeField] protected float volanteRot;
	//Arrow
	[SerializeField] protected Transform speedArrow;
	[SerializeField] protected float speedArrow_MaxAngle;
	[SerializeField] protected Animator doorAnim;
	[SerializeField] protected AudioSource doorSound;
	[NonSerialized] public bool doorValue;

	Controllers controller;

	List<string> texts;

	//=================================================================================//
	//-------------------------------------Metodos-------------------------------------//
	//=================================================================================//
	void Awake ()
	{
		// The texts are the lines of a resource file picked by system language. Indexes 5 and 11
		// are used below, so the file needs at least 12 lines.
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
	}

	void Start ()
	{
		// The center of mass comes from a marker transform's local position, which changes how the
		// body leans and rolls.
		rb.centerOfMass = centerOfMass.localPosition;

		// A Controllers object must exist in the scene. These listeners run the sounds and the
		// door in addition to whatever else the same buttons are wired to.
		controller = FindObjectOfType<Controllers>();
        controller.turn_Button.onClick.AddListener(delegate {
            TurnSound();
        });
        controller.brakeHand_Button.onClick.AddListener(delegate {
            BrakeHandSound();
        });
        controller.door_Button.onClick.AddListener(delegate {
			Door();
		});
		controller.horn = horn;
	}

	void Update ()
	{
		//Velocity -1- Km/H
        controller.speed_Text.text = speed.ToString() + "Km/h";
		//Fuel
		controller.fuel_Text.text = texts[5] + Mathf.FloorToInt(controller.fuel).ToString();
        // Running dry shuts the engine. offEngine plays only if TurnSound marked a start, fuel is
        // clamped to 0, and Turn, seeing zero fuel, switches off the lights and releases the
        // handbrake.
        if(controller.fuel <= 0 && controller.isTurn) {
            if(onFuel) {
                offEngine.Play();
                onFuel = false;
            }
            controller.isTurn = false;

            controller.fuel = 0;
            controller.Turn();
        }

		if ( controller.fuel < 10 ) {
			controller.help_Text.text = texts[11];
		}

		Vol();
		Arrow(speedArrow, speedArrow_MaxAngle, speed, maxSpeed);
		// The fuel needle uses 100 as full scale, matching the starting fuel in Controllers.
		Arrow(arrowFuel, arrowFuel_MaxAngle, controller.fuel, 100);

		Sounds();
		Lights();
	}

	void FixedUpdate ()
	{
		//Velocity -2- Km/H
		speed = rb.velocity.magnitude * 3.6f;
		// The 3.6 factor turns m/s into km/h, so 12.5 m/s becomes 45. Flooring keeps the displayed
		// value a whole number.
		speed = Mathf.FloorToInt(speed);
		speed = Mathf.Abs(speed);

		//Steer the front wheels
		wheels_Colliders[0].steerAngle = 45 * controller.horizontal;
		// Both front wheels turn 45 degrees per unit of horizontal. Horizontal is not clamped, so
		// inputs stronger than 1 steer further.
		wheels_Colliders[1].steerAngle = 45 * controller.horizontal;

		//START ENGINE
		for( int i = 2; i < wheels_Colliders.Count; i++ ) {
			// Either brake zeroes the drive torque and applies brakeForce to every driven wheel.
			if(controller.isBrake || controller.isBrakeHand) {
				wheels_Colliders[i].brakeTorque = brakeForce;
				wheels_Colliders[i].motorTorque = 0;
			} else {
				// With the engine off nothing drives the wheels.
				if(controller.isTurn) {
					wheels_Colliders[i].motorTorque = torque[controller.marcha] * controller.vertical;
					wheels_Colliders[i].brakeTorque = 0;
				} else {
					// brakeTorque is left untouched here, so any brake torque set before the
					// engine stopped stays on the wheel.
					wheels_Colliders[i].motorTorque = 0;
				}
			}
		}
		//END ENGINE

		//WHEELS ROTATION
		for( int i = 0; i < wheels_Colliders.Count; i++ ) {
			Vector3 wheelspos;
			Quaternion wheelsrot;
			// GetWorldPose includes suspension travel and wheel spin, so the mesh follows the
			// physics wheel.
			wheels_Colliders[i].GetWorldPose(out wheelspos, out wheelsrot);
			wheels_Transforms[i].position = wheelspos;
			wheels_Transforms[i].rotation = wheelsrot;
		}
		//END ROTATION
	}

	/// <summary>
	/// angleFactor is the rest angle and volanteRot the full-lock swing. With 90 and 450, a
	/// horizontal of -0.5 gives a Z angle of 90 - 225 = -135.
	/// </summary>
	void Vol ()
	{
		//Volante
		volante.eulerAngles = new Vector3(volante.eulerAngles.x, volante.eulerAngles.y, (angleFactor + (volanteRot * controller.horizontal)));
	}

	Transform Arrow ( Transform arrow, float maxAngle, float velocity, float maxVelocity )
	{
		// The needle angle is linear in the ratio. At 60 of 120 with maxAngle -240, it rests at
		// -120 degrees. The same transform is returned.
		float a = velocity / maxVelocity;
		Vector3 r = new Vector3(arrow.localEulerAngles.x, arrow.localEulerAngles.y, (maxAngle * a));
		arrow.localEulerAngles = r;
		return arrow;
	}

	void Sounds ()
	{
		if(controller.isTurn) {
			Fuel();
			Emission();
			// The brake sound and brake light only react above 2 km/h. Below that, the brake
			// source is muted but not stopped.
			if(speed > 2f) {
                brake.volume = 1;
                if(controller.isBrake && !brake.isPlaying) {
                    // The isPlaying check keeps the clip from restarting every frame while the
                    // brake is held.
                    light.SetFloat("_SignalingBrakeForce", 1);
                    brake.Play();
				} else if(!controller.isBrake) {
					light.SetFloat("_SignalingBrakeForce", 0);
					brake.Stop();
				}
			} else {
				light.SetFloat("_SignalingBrakeForce", 0);
				brake.volume = 0;
			}

			// Camera 0 is the cockpit view, where the engine is louder.
			if(controller.indexCam == 0) {
				soundValueEngine = Mathf.MoveTowards(soundValueEngine, 1, Time.deltaTime);
			} else {
				soundValueEngine = Mathf.MoveTowards(soundValueEngine, 0.7f, Time.deltaTime);
			}
			engine.volume = engineSound.Evaluate(soundValueEngine);
			// Pitch rises linearly from 1 at rest to 3 at maxSpeed, so half of maxSpeed gives 2.
			engine.pitch = 1 + ((speed / maxSpeed) * 2);

		} else {
			// With the engine off, the panel glow fades out over one second, and every signal and
			// brake emission is cleared.
			valueArrow = 0;
			panel.SetFloat("_EmissionForce", Mathf.MoveTowards(panel.GetFloat("_EmissionForce"), 0, Time.deltaTime));
			light.SetFloat("_SignalingBrakeForce", 0);
			light.SetFloat("_SignalingRightForce", valueArrow);
			light.SetFloat("_SignalingLeftForce", valueArrow);
			panel.SetFloat("_EmissionForceArrowLeft", valueArrow);
			panel.SetFloat("_EmissionForceArrowRight", valueArrow);
			engine.volume = 0;
			engine.pitch = 1;
		}
	}

    void TurnSound ()
    {
        // Nothing plays with exactly zero fuel. onFuel marks a start made from this button, so the
        // empty-tank shutdown in Update plays offEngine once per start.
        if( controller.fuel != 0 ) {
            if(controller.isTurn) {
                onFuel = true;
                onEngine.Play();
			} else {
				if ( controller.isBrakeHand ) {
					brakeHand.Play();
				}
                offEngine.Play();
            }
        }
    }

    void BrakeHandSound ()
    {
        if(controller.isTurn) {
            brakeHand.Play();
        }
    }

	void Emission ()
	{
		// The panel glow rises to full over one second while the engine runs.
		panel.SetFloat("_EmissionForce", Mathf.MoveTowards(panel.GetFloat("_EmissionForce"), 1, Time.deltaTime));
		// Steering past 0.2 either way counts as signalling. The curve is evaluated on accumulated
		// time, so its shape sets the blink pattern.
		if(controller.horizontal > 0.2f) {
			valueArrow += Time.deltaTime;
			light.SetFloat("_SignalingRightForce", emissionLoop.Evaluate(valueArrow));
			panel.SetFloat("_EmissionForceArrowRight", emissionLoop.Evaluate(valueArrow));
		} else if(controller.horizontal < -0.2f) {
			valueArrow += Time.deltaTime;
			light.SetFloat("_SignalingLeftForce", emissionLoop.Evaluate(valueArrow));
			panel.SetFloat("_EmissionForceArrowLeft", emissionLoop.Evaluate(valueArrow));
		} else {
			valueArrow = 0;
			light.SetFloat("_SignalingRightForce", valueArrow);
			light.SetFloat("_SignalingLeftForce", valueArrow);
			panel.SetFloat("_EmissionForceArrowLeft", valueArrow);
			panel.SetFloat("_EmissionForceArrowRight", valueArrow);
		}
	}

	void Lights ()
	{
		// All four lamps and the lantern emission follow controller.light. Controllers only lets
		// that flag turn on while the engine runs.
		light.SetFloat("_LanternForce", ( controller.light ) ? 1 : 0);
		frontalLeftLight.gameObject.SetActive(controller.light);
		frontalRightLight.gameObject.SetActive(controller.light);
		rearLeftLight.gameObject.SetActive(controller.light);
		rearRightLight.gameObject.SetActive(controller.light);
	}

	void Fuel ()
	{
		// Each frame burns speed times frame time over 800. At 40 km/h over 0.02 s, that is 0.8 /
		// 800 = 0.001. distance is cleared after every call.
		distance += speed * Time.deltaTime;
		float value = distance / 800;//800 is the distance for spend 1L
		controller.fuel -= value;
		distance = 0;
	}

	void Door ()
	{
		// Closing the door shows the handbrake button again and hides the door button. Opening it
		// leaves the buttons as they are.
		doorValue = !doorValue;
		doorSound.Play();
		doorAnim.SetBool("Door", doorValue);
		if(!doorValue) {
			controller.brakeHand_Button.gameObject.SetActive(true);
			controller.door_Button.gameObject.SetActive(false);
		}
	}
}
