/*
 * Builds and applies bus paint choices in the dealership. It creates one color button per
 * vehicles.colors entry and one skin button per skin of the current bus, and all of them write to
 * dealership.skinMaterial. The chosen name is saved as "<index>_Skin". Colors are free; skins are
 * bought once, flagged as "<skinName>_Skin", and paid from dealership.money. LoadSkin reapplies
 * the saved choice. Dealership calls Skins and LoadSkin when the bus changes, so both depend on
 * dealership.index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelSkins : MonoBehaviour
{
    [SerializeField] protected Vehicles vehicles;
    [SerializeField] protected Dealership dealership;

    [SerializeField] protected Button color_Prefab;
    [SerializeField] protected Button skin_Prefab;

    [SerializeField] protected Transform groupColors;
    [SerializeField] protected Transform groupSkins;

    [Header("UI")]
    [SerializeField] protected Image panelPriceSkin_Image;
    [SerializeField] protected Text priceSkin_Text;
    [SerializeField] protected Button buySkin_Button;

    /// <summary>
    /// These hold the last clicked skin, so BuySkin knows what to charge and which name to record.
    /// </summary>
    int price;
    string name;
    List<GameObject> oldSkins = new List<GameObject>();

    private void Start()
    {
        // LoadSkin needs dealership.skinMaterial, which Dealership.Awake has already set through
        // Spawn, because Awake runs before Start.
        LoadSkin();
        Colors();
        buySkin_Button.onClick.AddListener(()=> { BuySkin(); });
        panelPriceSkin_Image.gameObject.SetActive(false);
        buySkin_Button.gameObject.SetActive(false);
    }

    void Colors()
    {
        foreach(Colors color in vehicles.colors)
        {
            Button newButton = Instantiate(color_Prefab, groupColors);
            newButton.image.color = color.color;

            // Each foreach iteration gets its own color variable, so each button applies its own
            // entry.
            newButton.onClick.AddListener(()=> { AddColor(color.color, color.name); });
        }
    }

    void AddColor(Color color, string nameColor)
    {
        dealership.skinMaterial.color = color;
        // Clearing the texture lets the plain color show; skins instead set the color to white so
        // the texture shows untinted.
        dealership.skinMaterial.mainTexture = null;
        PlayerPrefs.SetString(dealership.index + "_Skin", nameColor);

        panelPriceSkin_Image.gameObject.SetActive(false);
        buySkin_Button.gameObject.SetActive(false);
    }

    public void Skins()
    {
        if(oldSkins.Count > 0)
        {
            for(int i = 0; i < oldSkins.Count; i++)
            {
                // DestroyImmediate removes the old buttons right away, instead of at frame end,
                // before the new skin buttons are added.
                DestroyImmediate(oldSkins[i]);
            }

            oldSkins = new List<GameObject>();
        }

        foreach(Bus.Skins skins in vehicles.bus[dealership.index].skins)
        {
            Button newButton = Instantiate(skin_Prefab, groupSkins);

            newButton.image.sprite = skins.icon;
            newButton.onClick.AddListener(()=> { AddSkin(skins.skin, skins.name, skins.price); });
            oldSkins.Add(newButton.gameObject);
        }
    }

    /// <summary>
    /// The skin is previewed on the material even when it is not owned. It is saved as the bus's
    /// current paint only when its "_Skin" flag exists; otherwise the price panel shows, and Buy
    /// appears only if the money covers the price.
    /// </summary>
    void AddSkin(Texture2D skin, string nameSkin, int priceSkin)
    {
        dealership.skinMaterial.color = Color.white;
        dealership.skinMaterial.mainTexture = skin;
        // The skin name replaces whatever the price label showed.
        dealership.priceBus_Text.text = nameSkin;
        
        if(PlayerPrefs.HasKey(nameSkin + "_Skin"))
        {
            PlayerPrefs.SetString(dealership.index + "_Skin", nameSkin);
            panelPriceSkin_Image.gameObject.SetActive(false);
            buySkin_Button.gameObject.SetActive(false);
        }
        else
        {
            panelPriceSkin_Image.gameObject.SetActive(true);
            priceSkin_Text.text = string.Format("{0:C2}", priceSkin);
            buySkin_Button.gameObject.SetActive(dealership.money >= priceSkin);
        }

        price = priceSkin;
        name = nameSkin;
    }

    /// <summary>
    /// Checks the balance again before charging. It then saves the new money, the ownership flag
    /// and the current selection, and hides the price panel.
    /// </summary>
    void BuySkin()
    {
        if(dealership.money >= price)
        {
            dealership.money -= price;
            PlayerPrefs.SetInt("Money", dealership.money);
            PlayerPrefs.SetInt(name + "_Skin", 1);
            PlayerPrefs.SetString(dealership.index + "_Skin", name);

            panelPriceSkin_Image.gameObject.SetActive(false);
            buySkin_Button.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The color match runs before the skin match, so if a name matched both, the skin loop would
    /// run last and win. With no saved key, the material returns to white with no texture.
    /// </summary>
    public void LoadSkin()
    {
        if(PlayerPrefs.HasKey(dealership.index + "_Skin"))
        {
            foreach(Colors color in vehicles.colors)
            {
                if(PlayerPrefs.GetString(dealership.index + "_Skin") == color.name)
                {
                    dealership.skinMaterial.color = color.color;
                    dealership.skinMaterial.mainTexture = null;
                }
            }

            foreach(Bus.Skins skins in vehicles.bus[dealership.index].skins)
            {
                if(PlayerPrefs.GetString(dealership.index + "_Skin") == skins.name)
                {
                    dealership.skinMaterial.color = Color.white;
                    dealership.skinMaterial.mainTexture = skins.skin;
                    dealership.priceBus_Text.text = skins.name;
                }
            }
        }
        else
        {
            dealership.skinMaterial.color = Color.white;
            dealership.skinMaterial.mainTexture = null;
        }
    }
}
