/*
 * Runs the bus dealership screen. Awake loads money, XP and the selected bus index from
 * PlayerPrefs and spawns that bus. It shares index, money and skinMaterial with PanelSkins, which
 * reads them to build skin buttons and apply paint. The buttons cycle the index, buy the current
 * bus, toggle the skin and settings panels, and quit. Start begins loading the "Loading" scene
 * with activation held back; SelectBus saves the choice and releases it. Ownership is stored per
 * bus as "<index>_Buyed" and the balance as "Money".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Dealership : MonoBehaviour
{
    [SerializeField] protected Vehicles vehicles;
    [SerializeField] protected PanelSkins panelSkins;

    [System.NonSerialized] public int index;
    /// <summary>
    /// Awake always overwrites this value, either with the saved "Money" or with the same 30500
    /// fallback.
    /// </summary>
    [System.NonSerialized] public int money = 30500;
    [System.NonSerialized] public Material skinMaterial;

    GameObject bus;

    [Header("Buttons")]
    [SerializeField] protected Button previousBus_Button;
    [SerializeField] protected Button nextBus_Button;
    [SerializeField] protected Button buy_Button;
    [SerializeField] protected Button select_Button;
    [SerializeField] protected Button watchVideo_Button;
    [SerializeField] protected Button switchSkin_Button;
    [SerializeField] protected Button roleta_Button;
    [SerializeField] protected Button settings_Button;
    [SerializeField] protected Button exitGame_Button;

    [Header("Texts")]
    [SerializeField] protected Text money_Text;
    [SerializeField] protected Text xp_Text;
    [SerializeField] protected Text fuel_Text;
    [SerializeField] protected Text nameBus_Text;
    [SerializeField] public Text priceBus_Text;

    [Header("Animators")]
    [SerializeField] protected Animator panelDefault_Animator;
    [SerializeField] protected Animator panelSkin_Animator;
    [SerializeField] protected Animator panelSettings_Animator;

    AsyncOperation async;

    private void Awake()
    {
        previousBus_Button.onClick.AddListener(() => { PreviousBus(); });
        nextBus_Button.onClick.AddListener(() => { NextBus(); });
        buy_Button.onClick.AddListener(() => { BuyBus(); });
        select_Button.onClick.AddListener(() => { SelectBus(); });
        switchSkin_Button.onClick.AddListener(() => { PanelSkin(); });
        settings_Button.onClick.AddListener(()=>{ Settings(); });
        exitGame_Button.onClick.AddListener(() => { QuitGame(); });

        money = PlayerPrefs.HasKey("Money") ? PlayerPrefs.GetInt("Money") : 30500; 
        xp_Text.text = (PlayerPrefs.HasKey("XP") ? PlayerPrefs.GetInt("XP") : 0) + "xp";
        index = PlayerPrefs.HasKey("Bus") ? PlayerPrefs.GetInt("Bus") : 0;
        Spawn();
    }

    private void Start()
    {
        // Loading starts now, but activation stays off, so the scene switch happens only when
        // SelectBus sets allowSceneActivation.
        async = SceneManager.LoadSceneAsync("Loading");
        async.allowSceneActivation = false;
    }

    /// <summary>
    /// Replaces the displayed bus with vehicles.bus[index] and points skinMaterial at that bus's
    /// material. It then has PanelSkins rebuild the skin buttons, which also reads index, so index
    /// must already be set. Finally it sets the Buy, Select and skin controls from the ownership
    /// key and the balance.
    /// </summary>
    void Spawn()
    {
        if(bus != null)
        {
            Destroy(bus);
        }

        Quaternion rot = Quaternion.Euler(0, -90, 0);
        bus = Instantiate(vehicles.bus[index].prefab, Vector3.zero, rot);
        skinMaterial = vehicles.bus[index].skin;
        panelSkins.Skins();

        if(PlayerPrefs.HasKey(index + "_Buyed"))
        {
            buy_Button.gameObject.SetActive(false);
            select_Button.gameObject.SetActive(true);
            priceBus_Text.text = string.Empty;
            switchSkin_Button.interactable = true;
        }
        else
        {
            // When the bus is not owned, Buy is only visible if money covers the price, e.g. 30500
            // against 40000 hides it.
            buy_Button.gameObject.SetActive(money >= vehicles.bus[index].price);
            select_Button.gameObject.SetActive(false);
            // "{0:C2}" uses the current culture's currency with two decimals, e.g. 30500 shows as
            // "$30,500.00" under en-US.
            priceBus_Text.text = string.Format("{0:C2}", vehicles.bus[index].price);
            switchSkin_Button.interactable = false;
        }

        money_Text.text = string.Format("{0:C2}", money);
        // Fuel is saved per bus as a float under "<index>_Fuel" and floored for display, so 57.9
        // shows "57%"; with no key it shows "100%".
        fuel_Text.text = (PlayerPrefs.HasKey(index + "_Fuel") ? Mathf.FloorToInt(PlayerPrefs.GetFloat(index + "_Fuel")) : 100) + "%";
        nameBus_Text.text = vehicles.bus[index].name;
    }

    /// <summary>
    /// The index wraps from 0 to Count - 1. LoadSkin runs after Spawn because Spawn only changes
    /// which material skinMaterial refers to, and LoadSkin then applies the saved color or texture
    /// to it.
    /// </summary>
    void PreviousBus()
    {
        index--; 

        if(index < 0)
        {
            index = vehicles.bus.Count - 1;
        }

        Spawn();
        panelSkins.LoadSkin();
    }

    /// <summary>
    /// The index wraps from the last bus back to 0, then the saved paint is reapplied as in
    /// PreviousBus.
    /// </summary>
    void NextBus()
    {
        index++;

        if(index >= vehicles.bus.Count)
        {
            index = 0;
        }

        Spawn();
        panelSkins.LoadSkin();
    }

    /// <summary>
    /// The new money is saved at once. Calling Spawn again swaps Buy for Select, because the
    /// "_Buyed" key now exists.
    /// </summary>
    void BuyBus()
    {
        int value = vehicles.bus[index].price;

        if(money >= value)
        {
            money -= value;
            PlayerPrefs.SetInt(index + "_Buyed", 1);
            PlayerPrefs.SetInt("Money", money);
            Spawn();
        }
    }

    /// <summary>
    /// The bus choice is saved before activation is released, because releasing it switches to the
    /// Loading scene started in Start.
    /// </summary>
    void SelectBus()
    {
        PlayerPrefs.SetInt("ItsNew", 1);
        PlayerPrefs.SetInt("Bus", index);
        async.allowSceneActivation = true;
    }

    /// <summary>
    /// show holds the animator's previous state. Opening the panel (show false) hides navigation
    /// and Select and disables the other buttons; closing it restores them.
    /// </summary>
    void PanelSkin()
    {
        bool show = panelSkin_Animator.GetBool("Show");
        panelSkin_Animator.SetBool("Show", !show);

        previousBus_Button.gameObject.SetActive(show);
        nextBus_Button.gameObject.SetActive(show);
        select_Button.gameObject.SetActive(show);

        watchVideo_Button.interactable = show;
        roleta_Button.interactable = show;
        settings_Button.interactable = show;
        exitGame_Button.interactable = show;

        panelSkins.LoadSkin();
    }

    /// <summary>
    /// Swaps the settings and default panels. The camera yaw turns 180° on every call, so two calls
    /// restore its original facing.
    /// </summary>
    public void Settings()
    {
        bool show = !panelSettings_Animator.GetBool("Show");
        panelSettings_Animator.SetBool("Show", show);
        panelDefault_Animator.SetBool("Show", !show);
        Camera.main.transform.localEulerAngles += new Vector3(0, 180, 0);
    }

    void QuitGame()
    {
        Application.Quit();
    }
}
