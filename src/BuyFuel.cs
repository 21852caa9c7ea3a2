/*
 * Holds two public UI Text references, named percent and price.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyFuel : MonoBehaviour {
    public Text percent;
    public Text price;
}
