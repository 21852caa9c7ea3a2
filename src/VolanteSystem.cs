using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen steering wheel: dragging sideways turns it up to maximumAngle, letting go brings it
/// back to centre; GetClampedValue gives angle / maximumAngle, from -1 to 1.
/// </summary>
public class VolanteSystem : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {
	public float maximumAngle = 200; // degrees per side
	public float releaseSpeed = 400; // degrees per second back to centre
	float angle;
	bool held;

	//=================================================================================//
	//-------------------------------------Metodos-------------------------------------//
	//=================================================================================//
	void Update ()
	{
		if(!held) {
			angle = Mathf.MoveTowards(angle, 0, releaseSpeed * Time.deltaTime);
		}
		// Turning right is clockwise on screen, a negative z angle.
		transform.localEulerAngles = new Vector3(0, 0, -angle);
	}

	public void OnPointerDown ( PointerEventData eventData )
	{
		held = true;
	}

	public void OnDrag ( PointerEventData eventData )
	{
		// One pixel of sideways drag turns the wheel one degree.
		angle = Mathf.Clamp(angle + eventData.delta.x, -maximumAngle, maximumAngle);
	}

	public void OnPointerUp ( PointerEventData eventData )
	{
		held = false;
	}

	public float GetClampedValue ()
	{
		return angle / maximumAngle;
	}
}
