/*
 * Spawns the bus chosen by the saved "Bus" index. If a save exists for that bus, its pose and fuel
 * are restored from per-bus PlayerPrefs keys; otherwise it is placed at the start point with 100
 * fuel. Save writes those keys back together with global money and XP.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
    [SerializeField]
    protected Vehicles vehicles;

    [SerializeField]
    protected Transform startPos;

    private int index;
    private GameObject bus;
    private Controllers controller;
    private bool saveLocalPosition;

    void Start()
    {
        // Start sets controller, index and bus, which Load and Save both rely on, so Save needs
        // Start to have run.
        controller = FindObjectOfType<Controllers>();

        // PlayerPrefs.GetInt returns 0 when the key is absent, so the first bus in the list is
        // used.
        index = PlayerPrefs.GetInt( "Bus" );

        bus = Instantiate( vehicles.bus[index].prefab );

        // Keys are prefixed with the bus index, so index 2 reads "2_PosX" and each bus keeps its
        // own save; only the x key is checked.
        if ( PlayerPrefs.HasKey( index + "_PosX" ) )
        {
            Load();
        }
        else
        {
            bus.transform.position = startPos.position;
            bus.transform.rotation = startPos.rotation;
            controller.fuel = 100.0f;
        }
    }

    void Load()
    {
        Vector3 position;
        position.x = PlayerPrefs.GetFloat( index + "_PosX" );
        position.y = PlayerPrefs.GetFloat( index + "_PosY" );
        position.z = PlayerPrefs.GetFloat( index + "_PosZ" );
        bus.transform.localPosition = position;

        Vector3 rotation;
        rotation.x = PlayerPrefs.GetFloat( index + "_RotX" );
        rotation.y = PlayerPrefs.GetFloat( index + "_RotY" );
        rotation.z = PlayerPrefs.GetFloat( index + "_RotZ" );
        bus.transform.localEulerAngles = rotation;

        controller.fuel = PlayerPrefs.GetFloat( index + "_Fuel" );
    }

    public void Save( int money, int xp, Transform posBus )
    {
        // A null transform falls back to the spawned bus and forces the world-position branch.
        if ( posBus == null )
        {
            posBus = bus.transform;
            saveLocalPosition = false;
        }

        if ( saveLocalPosition == true )
        {
            PlayerPrefs.SetFloat( index + "_PosX", posBus.localPosition.x );
            PlayerPrefs.SetFloat( index + "_PosY", posBus.localPosition.y );
            PlayerPrefs.SetFloat( index + "_PosZ", posBus.localPosition.z );
        }
        else
        {
            PlayerPrefs.SetFloat( index + "_PosX", posBus.position.x );
            PlayerPrefs.SetFloat( index + "_PosY", posBus.position.y );
            PlayerPrefs.SetFloat( index + "_PosZ", posBus.position.z );
        }

        PlayerPrefs.SetFloat( index + "_RotX", posBus.localEulerAngles.x );
        PlayerPrefs.SetFloat( index + "_RotY", posBus.localEulerAngles.y );
        PlayerPrefs.SetFloat( index + "_RotZ", posBus.localEulerAngles.z );

        PlayerPrefs.SetFloat( index + "_Fuel", controller.fuel );

        // Money and XP use unprefixed keys, so they are shared across buses.
        PlayerPrefs.SetInt( "Money", money );
        PlayerPrefs.SetInt( "XP", xp );
    }
}
