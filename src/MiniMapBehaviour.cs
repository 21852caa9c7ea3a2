/*
 * Runs a top-down map camera in two modes, switched by the miniMap flag. In the corner view it
 * tracks the bus and turns an arrow with the bus's heading. ShowMiniMap opens a full-screen view
 * that pauses time and audio and lets touches pan and zoom, until ExitMiniMap restores the corner
 * layout. Three buttons switch between the graphics and controls panels.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MiniMapBehaviour : MonoBehaviour
{
    [Header( "Objects" )]
    public Camera miniMap_Camera;
    public Transform arrowPlayer_Transform;

    [Header( "Panels" )]
    public GameObject defaultPanel_Panel;
    public GameObject graphics_Panel;
    public GameObject controls_Panel;
    public GameObject nameCitys_Panel;

    [Header( "Buttons" )]
    [SerializeField]
    protected Button map_Button;
    [SerializeField]
    protected Button graphics_Button;
    [SerializeField]
    protected Button controls_Button;

    private Transform player;
    private Vector3 posArrowPlayer;
    /// <summary>
    /// True while the full-screen map is open; LateUpdate reads it to choose between following the
    /// bus and handling touch input.
    /// </summary>
    private bool miniMap;

    void Start()
    {
        // Hides both option panels, so the map tab is the starting state.
        Map();

        map_Button.onClick.AddListener( delegate { Map(); } );
        graphics_Button.onClick.AddListener( delegate { Graphics(); } );
        controls_Button.onClick.AddListener( delegate { Controls(); } );
    }

    void LateUpdate()
    {
        if ( player == null )
        {
            // Looked up lazily, and again whenever the reference becomes null, so the bus can be
            // spawned after this component starts.
            player = FindObjectOfType<BusBehaviour>().transform;
        }

        if ( miniMap == false )
        {
            // Only x and z follow the bus; the camera keeps its own height.
            Vector3 _positionCamera = new Vector3( player.localPosition.x, miniMap_Camera.transform.localPosition.y, player.localPosition.z );
            miniMap_Camera.transform.localPosition = _positionCamera;

            Quaternion _rotationArrowPlayer = Quaternion.Euler( 0.0f, player.localEulerAngles.y, 180.0f );
            arrowPlayer_Transform.rotation = _rotationArrowPlayer;
        }
        else
        {
            // Unity still calls LateUpdate with timeScale at 0, so panning and zooming work while
            // the game is paused.
            if ( Input.touchCount == 1 )
            {
                Touch _touch = Input.GetTouch( 0 );

                float _moveX = _touch.deltaPosition.x * -1.0f;
                float _moveY = _touch.deltaPosition.y * -1.0f;

                // Clamping to one unit and then scaling by 5 caps panning at 5 units per frame: a
                // deltaPosition.x of 12 becomes -12, then -1, and moves the camera 5 units toward
                // negative x.
                _moveX = Mathf.Clamp( _moveX, -1.0f, 1.0f );
                _moveY = Mathf.Clamp( _moveY, -1.0f, 1.0f );

                miniMap_Camera.transform.localPosition += new Vector3( _moveX * 5.0f, 0.0f, _moveY * 5.0f );

                // Keeps the camera's world x in -1470..1120 and z in -540..940 after each pan.
                float _moveClampX = Mathf.Clamp( miniMap_Camera.transform.position.x, -1470.0f, 1120.0f );
                float _moveClampZ = Mathf.Clamp( miniMap_Camera.transform.position.z, -540.0f, 940.0f );
                Vector3 _positionCamera = new Vector3( _moveClampX, miniMap_Camera.transform.position.y, _moveClampZ );
                miniMap_Camera.transform.position = _positionCamera;
            }

            if ( Input.touchCount == 2 )
            {
                // Zoom reads only the second finger's vertical motion, changes the size by at most
                // 1.5 per frame and holds it in 180..270.
                Touch _touch = Input.GetTouch( 1 );

                float _moveY = _touch.deltaPosition.y * -1.0f;

                _moveY = Mathf.Clamp( _moveY, -1.0f, 1.0f );

                miniMap_Camera.orthographicSize += _moveY * 1.5f;
                miniMap_Camera.orthographicSize = Mathf.Clamp( miniMap_Camera.orthographicSize, 180.0f, 270.0f );
            }

            // Pins the arrow at the world position saved by ShowMiniMap, so it does not move with
            // the panning camera.
            arrowPlayer_Transform.position = posArrowPlayer;
        }
    }

    public void ShowMiniMap()
    {
        transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
        defaultPanel_Panel.transform.localPosition = new Vector3( 1300.0f, 0.0f, 0.0f );
        miniMap_Camera.clearFlags = CameraClearFlags.SolidColor;
        miniMap_Camera.rect = new Rect( 0.0f, 0.0f, 1.0f, 1.0f );
        miniMap_Camera.orthographicSize = 200.0f;
        // Stored before time stops, so LateUpdate can hold the arrow here while the map is open.
        posArrowPlayer = arrowPlayer_Transform.position;
        nameCitys_Panel.SetActive( true );
        miniMap = true;
        AudioListener.pause = true;
        Time.timeScale = 0.0f;
    }

    public void ExitMiniMap()
    {
        Time.timeScale = 1.0f;
        AudioListener.pause = false;
        transform.localPosition = new Vector3( 0.0f, 731.0f, 0.0f );
        defaultPanel_Panel.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
        miniMap_Camera.clearFlags = CameraClearFlags.Depth;
        miniMap_Camera.rect = new Rect( 0.79f, 0.63f, 0.29f, 0.9f );
        miniMap_Camera.orthographicSize = 125.0f;
        arrowPlayer_Transform.localPosition = new Vector3( 0.0f, 0.0f, arrowPlayer_Transform.localPosition.z );
        nameCitys_Panel.SetActive( false );
        miniMap = false;
    }

    /// <summary>
    /// Each of these three handlers shows at most one of the two option panels.
    /// </summary>
    void Map()
    {
        graphics_Panel.SetActive( false );
        controls_Panel.SetActive( false );
    }

    void Graphics()
    {
        graphics_Panel.SetActive( true );
        controls_Panel.SetActive( false );
    }

    void Controls()
    {
        graphics_Panel.SetActive( false );
        controls_Panel.SetActive( true );
    }
}
