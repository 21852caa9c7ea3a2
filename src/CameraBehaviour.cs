/*
 * Places the main camera around the bus in one of four views chosen by controller.indexCam:
 * cockpit, orbit, wheel and a fixed observation point. It runs in LateUpdate, so the camera
 * follows the bus after the bus has moved that frame. Each view clamps the shared touch angles in
 * Controllers, so drag input never leaves that view's limits.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour {
    [Header ("First Person Vision")]
    public bool blockVision;
    [SerializeField] protected Transform firstPos;
    [SerializeField] protected float minRotX = -30;
    [SerializeField] protected float maxRotX = 30;
    [SerializeField] protected float minRotY = -30;
    [SerializeField] protected float maxRotY = 30;

    [Header ("Wheel Camera Vision")]
    [SerializeField] protected Transform wheelPos;

    [Header ("Observation Vision")]
    [SerializeField] protected Transform observationVision;

    //=================================================================================//
    //-------------------------------------Vision--------------------------------------//
    //=================================================================================//
    [Header ("Third Person Vision")]
    [SerializeField] protected float height = 3;
    [SerializeField] protected float distance = -7;
    [SerializeField] protected float minOrbitY = -20;
    [SerializeField] protected float maxOrbitY = 45;

    bool reset;

    Transform cam;
    Controllers controller;

    //=================================================================================//
    //-------------------------------------Metodos-------------------------------------//
    //=================================================================================//
    void Start ()
    {
        controller = FindObjectOfType<Controllers>();
        cam = Camera.main.transform;
    }

    void LateUpdate ()
    {
        // blockVision skips the cockpit view by moving the index to the orbit view.
        if(blockVision && controller.indexCam == 0) {
            controller.indexCam = 1;
        }
		if(controller.indexCam == 0) {
			FirstVision();
		} else if(controller.indexCam == 1) {
			ThirdVision();
		} else if(controller.indexCam == 2) {
			WheelVision();
		} else if(controller.indexCam == 3) {
			ObservationVision();
		}
	}

	void FirstVision ()
	{
		cam.position = firstPos.position;
		// Clamping writes back into Controllers, so dragging past a limit builds up nothing that
		// must be undone later.
		controller.touchX = Mathf.Clamp(controller.touchX, minRotX, maxRotX);
		controller.touchY = Mathf.Clamp(controller.touchY, minRotY, maxRotY);
		cam.localEulerAngles = firstPos.localEulerAngles + new Vector3(controller.touchY, controller.touchX + transform.localEulerAngles.y, 0);
	}
	
	void ThirdVision ()
	{
		controller.touchY = Mathf.Clamp(controller.touchY, minOrbitY, maxOrbitY);
		// With both touch angles at 0, the camera sits height above and distance along the bus's
		// local Z, which is 3 up and 7 behind with the defaults. The touch angles then orbit it.
		Vector3 dis = new Vector3(0, height, distance);
		Quaternion rot = Quaternion.Euler(controller.touchY, controller.touchX, 0);
		cam.position = transform.position + (transform.rotation * rot * dis);

		cam.LookAt(transform);
	}
	
	void WheelVision ()
	{
		cam.position = wheelPos.position;
		cam.rotation = wheelPos.rotation;

        // reset arms the observation view. SwitchCam steps from 2 to 3, so entering that view
        // jumps the camera to the fixed point once and afterwards only aims it.
        reset = true;
    }
	
	void ObservationVision ()
	{
        if(reset) {
            cam.position = observationVision.position;
            reset = false;
        }
		cam.LookAt(transform);
	}
}
