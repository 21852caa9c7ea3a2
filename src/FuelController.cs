/*
 * Fuel-station panel. SpawnButtons builds one purchase button per entry in percent, plus a fill-up
 * button, each priced at percent × pricePerLiter. A button is enabled only when the fuel fits the
 * tank and the money covers it. A purchase deducts money, adds fuel on controller, saves through
 * StartGame and rebuilds the buttons with the new balance. controller is assigned from outside and
 * must be set before SpawnButtons runs. Exit slides the panel off-screen and restores time scale
 * and audio volume.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FuelController : MonoBehaviour
{
    public Transform arrowFuel;

    public Transform grid;
    public GameObject button;
    public List<int> percent;

    [Header("UI")]
    public Text money_Text;
    public Text fuel_Text;
    public Button exit_Button;

    public int pricePerLiter = 3;
    [System.NonSerialized] public Controllers controller;
    StartGame saveGame;
    int money;
    List<GameObject> btns = new List<GameObject>();
    List<string> texts;

    private void Start()
    {
        if(Application.systemLanguage == SystemLanguage.Portuguese)
        {
            TextAsset textFile = (TextAsset)Resources.Load("gaming_portuguese");
            texts = new List<string>(textFile.text.Split('\n'));
        }
        else if(Application.systemLanguage == SystemLanguage.Spanish)
        {
            TextAsset textFile = (TextAsset)Resources.Load("gaming_spanish");
            texts = new List<string>(textFile.text.Split('\n'));
        }
        else
        {
            TextAsset textFile = (TextAsset)Resources.Load("gaming_english");
            texts = new List<string>(textFile.text.Split('\n'));
        }

        saveGame = FindObjectOfType<StartGame>();
        exit_Button.onClick.AddListener(()=> { Exit(); });
    }

    public void SpawnButtons(int moneyValue)
    {
        Arrow();

        // Old buttons are destroyed first so that repeated calls do not stack duplicates in grid.
        if(btns.Count > 0)
        {
            for(int i = 0; i < btns.Count; i++)
            {
                Destroy(btns[i]);
            }

            btns.Clear();
        }

        money = moneyValue;
        money_Text.text = string.Format("{0:C2}", money);
        fuel_Text.text = texts[5] + Mathf.FloorToInt(controller.fuel) + "%";

        foreach(int percentInt in percent)
        {
            GameObject btnObj = Instantiate(button, grid);
            btnObj.GetComponent<BuyFuel>().percent.text = texts[6] + percentInt + "%";
            btnObj.GetComponent<BuyFuel>().price.text = texts[7] + string.Format("{0:C2}", percentInt * pricePerLiter);
            btns.Add(btnObj);
            // For example, 25% at 3 per liter costs 75.
            int priceFinally = percentInt * pricePerLiter;

            int check = 100 - percentInt;
            Button btn = btnObj.GetComponent<Button>();
            // percentInt and priceFinally are per-iteration values, so each listener keeps its own
            // package.
            btn.onClick.AddListener(()=> { BuyFuel(percentInt, priceFinally); });

            // A package is enabled only if it fits in the tank and the money covers it: at fuel 80,
            // the 25% button is off because 80 > 75.
            if(controller.fuel <= check && priceFinally <= money)
            {
                btn.interactable = true;
            }
            else
            {
                btn.interactable = false;
            }
        }

        GameObject btnCompleteObj = Instantiate(button, grid);
        // The fill-up price is based on the missing fuel, floored: at fuel 62.5 and price 3,
        // floor(37.5 × 3) = 112.
        int complete = Mathf.FloorToInt((100 - controller.fuel) * pricePerLiter);
        btnCompleteObj.GetComponent<BuyFuel>().percent.text = texts[8];
        // Above 98% fuel, the label shows a price of zero.
        btnCompleteObj.GetComponent<BuyFuel>().price.text = controller.fuel <= 98 ? texts[7] + string.Format("{0:C2}", complete) : texts[7] + string.Format("{0:C2}", 0);
        btns.Add(btnCompleteObj);

        Button btnComplete = btnCompleteObj.GetComponent<Button>();
        // The amount added is computed from controller.fuel at click time, while the charge uses
        // complete as computed when the button was built.
        btnComplete.onClick.AddListener(() => {
            BuyFuel(100 - Mathf.FloorToInt(controller.fuel), complete);
        });

        // Enabled while the label shows a price (fuel <= 98) and the money covers it.
        if(controller.fuel <= 98 && complete <= money)
        {
            btnComplete.interactable = true;
        }
        else
        {
            btnComplete.interactable = false;
        }
    }

    /// <summary>
    /// There is no balance check here; only the button's interactable state, set in SpawnButtons,
    /// gates the purchase.
    /// </summary>
    void BuyFuel(int percentFuel, int totalPrice)
    {
        money -= totalPrice;
        controller.fuel += percentFuel;
        saveGame.Save(money, PlayerPrefs.GetInt("XP"), null);
        SpawnButtons(money);
    }

    void Exit()
    {
        // Moves the panel to x = -1280 and keeps its y; the two-argument Vector3 sets z to 0.
        gameObject.transform.localPosition = new Vector3(-1280, gameObject.transform.localPosition.y);
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }

    void Arrow()
    {
        // The needle angle is 0° when empty and -135° when full, e.g. fuel 50 gives -67.5°.
        arrowFuel.localEulerAngles = new Vector3(0, 0, (controller.fuel / 100) * -135);
    }
}
