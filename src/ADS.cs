/*
 * Initializes Unity Ads with adsCode and isTesting, then acts according to typeADS. In StartGame
 * mode the object survives scene loads and checks every frame whether the active scene's build
 * index is neither 0 nor 1. Once that holds, it shows an ad as soon as one is ready and then
 * destroys itself, so it shows at most once. In Button mode, each click of showADS shows an ad
 * without a readiness check.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ADS : MonoBehaviour
{
    public TypeADS typeADS = TypeADS.StartGame;
    public bool isTesting;
    public string adsCode = "YOUR_GAME_ID";
    int valueScene;

    public Button showADS;

    private void Start()
    {
        Advertisement.Initialize(adsCode, isTesting);

        switch(typeADS)
        {
            case TypeADS.StartGame:
                // The object is kept alive across loads so that the per-frame check in Update can
                // still run after the scene changes.
                DontDestroyOnLoad(gameObject);
                break;
            case TypeADS.Button:
                showADS.onClick.AddListener(() => { ButtonADS(); });
                break;
        }
    }

    private void Update()
    {
        switch(typeADS)
        {
            case TypeADS.StartGame:
                StartADSUpdate();
                break;
        }
    }

    void StartADSUpdate()
    {
        valueScene = SceneManager.GetActiveScene().buildIndex;

        if(valueScene != 1 && valueScene != 0)
        {
            Show();
        }
    }

    void Show()
    {
        if(Advertisement.IsReady())
        {
            Advertisement.Show();
            Destroy(gameObject);
        }
    }

    void ButtonADS()
    {
        Advertisement.Show();
    }
}
