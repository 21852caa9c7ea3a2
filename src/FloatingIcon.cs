/*
 * Makes the object bob vertically: each frame its y becomes the start height plus the curve
 * sampled at half the elapsed seconds.
 */
using UnityEngine;

public class FloatingIcon : MonoBehaviour
{
    public AnimationCurve anim;
    float initY;
    float t;

    private void Start()
    {
        initY = transform.position.y;
    }

    private void Update()
    {
        t += Time.deltaTime * 0.5f;
        Vector3 newPos = new Vector3(transform.position.x, initY + anim.Evaluate(t), transform.position.z);
        transform.position = newPos;
    }
}
