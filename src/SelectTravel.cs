/*
 * Runs the travel-selection panel and the destination markers it controls. On start, the saved
 * "IsTraveling" key decides the scene state: either all start points are active, or only the
 * destination named after the saved trip plus " End" is active. SpawnTravels must be called after
 * travels is set. It builds one button per route, and clicking a button stores that route's
 * destiny, money and xp and enables accept. Accept activates the matching destination with those
 * rewards and writes the trip to PlayerPrefs so the next Start restores it. While a destination is
 * selected, Update pans the mini-map camera toward it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectTravel : MonoBehaviour
{
    public GameObject travelButton_Prefab;
    public Transform group;
    public Button accept, exit;

    public StartTravel[] starts;
    public EndTravel[] destinys;
    [Header("Mini Map")]
    public Camera miniMap_Cam;
    public MiniMapBehaviour miniMap_Script;
    public GameObject panelDefault;

    private Vector3 posArrowPlayer;
    private Transform arrowPlayer;

    /// <summary>
    /// Assigned by StartTravel right before SpawnTravels, which iterates it, so it has to be set
    /// first.
    /// </summary>
    [NonSerialized] public Travels travels;
    private StartGame saveGame;
    private string nameTravel;
    private int moneyTravel;
    private int xpTravel;

    /// <summary>
    /// Vector3.zero doubles as "nothing selected": Update only pans while this differs from zero,
    /// and ResetMiniMap sets it back.
    /// </summary>
    Vector3 posDestiny = new Vector3();
    /// <summary>
    /// Tracks spawned buttons so the next SpawnTravels can destroy them before building a new set.
    /// </summary>
    List<GameObject> btnsTravels = new List<GameObject>();

    void Start()
    {
        saveGame = FindObjectOfType<StartGame>();
        starts = FindObjectsOfType<StartTravel>();
        destinys = FindObjectsOfType<EndTravel>();
        if (PlayerPrefs.HasKey("IsTraveling"))
        {
            for (int i = 0; i < starts.Length; i++)
            {
                starts[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < destinys.Length; i++)
            {
                // If the saved trip is "A", only the object named "A End" stays active and gets
                // the saved rewards back.
                if (destinys[i].name == PlayerPrefs.GetString("IsTraveling") + " End")
                {
                    destinys[i].gameObject.SetActive(true);
                    destinys[i].money = PlayerPrefs.GetInt("Money_Travel");
                    destinys[i].xp = PlayerPrefs.GetInt("XP_Travel");
                }
                else
                {
                    destinys[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < starts.Length; i++)
            {
                starts[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < destinys.Length; i++)
            {
                destinys[i].gameObject.SetActive(false);
            }
        }
        // Listeners are added once here, so opening the panel repeatedly does not stack them.
        accept.onClick.AddListener(() => Accept());
        exit.onClick.AddListener(() => Exit());
    }

    public void SpawnTravels()
    {
        // Accept stays disabled until ClickTravel records a route.
        accept.interactable = false;
        if (btnsTravels.Count > 0)
        {
            for (int i = 0; i < btnsTravels.Count; i++)
            {
                Destroy(btnsTravels[i]);
            }
            btnsTravels.Clear();
        }
        foreach (var item in travels.travels)
        {
            GameObject p = Instantiate(travelButton_Prefab, group);
            ButtonTravel btn = p.GetComponent<ButtonTravel>();
            btn.nameDestiny.text = travels.name + " p/ " + item.destiny;
            // Formats the money as currency with two decimals in the current culture.
            btn.money.text = string.Format("{0:C2}", item.money);
            btn.xp.text = "XP: " + item.xp;
            // Each foreach iteration has its own item, so every button's lambda reports its own
            // route.
            btn.GetComponent<Button>().onClick.AddListener(() => ClickTravel(item.xp, item.money, item.destiny, btn.GetComponent<Button>()));
            btnsTravels.Add(p);
        }

        MiniMapSettings();
    }

    void ClickTravel(int xp, int money, string destiny, Button btn)
    {
        nameTravel = destiny;
        moneyTravel = money;
        xpTravel = xp;
        var colors = btn.colors;
        colors.highlightedColor = Color.HSVToRGB(44f / 360f, 44f / 100f, 44f / 100f);
        colors.pressedColor = Color.HSVToRGB(44f / 360f, 44f / 100f, 44f / 100f);
        btn.colors = colors;
        // Every destination is checked; if none is named destiny + " End", posDestiny keeps its
        // previous value.
        for (int i = 0; i < destinys.Length; i++)
        {
            if (destiny + " End" == destinys[i].name)
            {
                posDestiny = destinys[i].transform.position;
            }
        }
        accept.interactable = true;
    }  

    void Accept()
    {
        for (int i = 0; i < destinys.Length; i++)
        {
            if (destinys[i].name == nameTravel + " End")
            {
                destinys[i].gameObject.SetActive(true);
                destinys[i].money = moneyTravel;
                destinys[i].xp = xpTravel;
            }
        }
        // The current totals are saved before the trip keys are written.
        saveGame.Save(PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("XP"), null);
        PlayerPrefs.SetInt("XP_Travel", xpTravel);
        PlayerPrefs.SetInt("Money_Travel", moneyTravel);
        PlayerPrefs.SetString("IsTraveling", nameTravel);
        // Moves the panel aside to local x 1280; StartTravel shows it again by moving it back to
        // zero.
        transform.localPosition = new Vector3(1280f, 0f, 0f);
        ResetMiniMap();
    }

    void Exit()
    {
     
        transform.localPosition = new Vector3(1280f, 0f, 0f);
        ResetMiniMap();
    }  


    void MiniMapSettings()
    {
        // Caches the arrow's position so Update can pin it in place while the camera pans.
        arrowPlayer = miniMap_Script.arrowPlayer_Transform;
        posArrowPlayer = arrowPlayer.position;
        miniMap_Script.nameCitys_Panel.SetActive(true);
        // Disabling the mini-map script keeps it from driving the camera while this panel controls
        // it.
        miniMap_Script.enabled = false;
        miniMap_Cam.orthographicSize = 300f;
        miniMap_Cam.clearFlags = CameraClearFlags.SolidColor;
        // Limits the mini-map camera to the left 42% of the screen width.
        miniMap_Cam.rect = new Rect(0f, 0f, 0.42f, 1f);
        panelDefault.SetActive(false);
    }
    void Update()
    {
        if (posDestiny != Vector3.zero)
        {
            arrowPlayer.position = posArrowPlayer;
            // Holding the camera's own height keeps the pan horizontal.
            posDestiny.y = miniMap_Cam.transform.position.y;
            // Moves a fraction 2 * deltaTime of the remaining distance each frame, about 3% at 60
            // fps, so the camera eases in.
            miniMap_Cam.transform.position = Vector3.Lerp(miniMap_Cam.transform.position, posDestiny, 2f * Time.deltaTime);
        }
    }
    void ResetMiniMap()
    {
        panelDefault.SetActive(true);
        miniMap_Script.enabled = true;
        miniMap_Script.ExitMiniMap();
        // Clearing the selection stops Update from panning the restored mini-map.
        posDestiny = Vector3.zero;
    }
}
