/*
 * ScriptableObject database read by the dealership. It holds the shared paint colors and the
 * buses, each bus with a name, a prefab, a price, the material that paint is applied to, and
 * purchasable skins priced at 300 by default. Colors and skins are matched by name against saved
 * PlayerPrefs strings.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Vehicles", menuName = "Databases/Vehicles", order = 0)]
public class Vehicles : ScriptableObject
{
    public List<Colors> colors;
    public List<Bus> bus;
}

[System.Serializable]
public class Bus
{
    public string name;
    public GameObject prefab;
    public int price;
    public Material skin;
    /// <summary>
    /// The 12 only sets the initial capacity; the list starts empty.
    /// </summary>
    public List<Skins> skins = new List<Skins>(12);

    [System.Serializable]
    public class Skins
    {
        public string name;
        public Sprite icon;
        public Texture2D skin;
        public int price = 300;
    }
}

[System.Serializable]
public class Colors
{
    public string name = string.Empty;
    public Color color = Color.white;
}
