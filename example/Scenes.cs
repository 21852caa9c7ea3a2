using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    /// <summary>
    /// The game's four scenes, built in code as the Unity editor would hold them: each script on
    /// its object with its inspector fields set and its UI events wired.
    /// </summary>
    public class Scenes
    {
        public const string LinkUrl = "https://example.org/bus-game";
        readonly Assets assets;

        public Scenes(Assets assets)
        {
            this.assets = assets;
            Engine.AddScene(0, "Logo", Logo);
            Engine.AddScene(1, "Loading", Loading);
            Engine.AddScene(2, "GamePlay", GamePlay);
            Engine.AddScene(3, "Concessionaria", Concessionaria);
        }

        static Transform Canvas() { return Ui("Canvas", null).transform; }

        static Camera MainCamera(float x, float y, float z)
        {
            GameObject go = Make("Main Camera", null, x, y, z);
            go.tag = "MainCamera";
            return go.AddComponent<Camera>();
        }

        static Animator Panel(string name, Transform parent, bool show)
        {
            Animator animator = Ui(name, parent).AddComponent<Animator>();
            animator.SetBool("Show", show);
            return animator;
        }

        void Logo()
        {
            Loading logo = Make("Logo", null).AddComponent<Loading>();
            logo.type = Type.LogoType;
            logo.timeToLoad = 4;
            Make("StartAd", null).AddComponent<ADS>().typeADS = TypeADS.StartGame;
        }

        void Loading()
        {
            Transform canvas = Canvas();
            Loading loading = Make("Loading", null).AddComponent<Loading>();
            loading.type = Type.LoadingType;
            loading.loadingIcon = Ui("loadingIcon", canvas).AddComponent<Image>();
            loading.percentLoading = Label("percentLoading", canvas);
            loading.groupImages = Ui("groupImages", canvas).transform;
            loading.images = assets.backgrounds;
        }

        void Concessionaria()
        {
            MainCamera(0, 2, -9);
            Transform canvas = Canvas();
            Dealership dealership = Make("Dealership", null).AddComponent<Dealership>();
            PanelSkins skins = Make("PanelSkins", null).AddComponent<PanelSkins>();
            LanguageDealership language = Make("LanguageDealership", null).AddComponent<LanguageDealership>();

            Animator defaultPanel = Panel("panelDefault", canvas, true);
            Transform d = defaultPanel.transform;
            language.money_Text = Label("moneyLabel_Text", d);
            language.xp_Text = Label("xpLabel_Text", d);
            language.fuel_Text = Label("fuelLabel_Text", d);
            Button watchVideo = Btn("watchVideo_Button", d);
            language.watchVideo_Text = Label("watchVideo_Text", watchVideo.transform);
            ADS ads = watchVideo.gameObject.AddComponent<ADS>();
            ads.typeADS = TypeADS.Button;
            ads.showADS = watchVideo;
            Button switchSkin = Btn("switchSkin_Button", d);
            language.switchSkin_Text = Label("switchSkin_Text", switchSkin.transform);
            Button roleta = Btn("roleta_Button", d);
            language.roullet_Text = Label("roleta_Text", roleta.transform);
            Button settingsButton = Btn("settings_Button", d);
            language.settings_Text = Label("settings_Text", settingsButton.transform);
            Button exitGame = Btn("exitGame_Button", d);
            language.quit_Text = Label("exitGame_Text", exitGame.transform);
            Button buy = Btn("buy_Button", d);
            language.buy_Text = Label("buy_Text", buy.transform);
            Btn("link_Button", d).gameObject.AddComponent<Link>().url = LinkUrl;
            Set(dealership, "vehicles", assets.vehicles, "panelSkins", skins,
                "previousBus_Button", Btn("previousBus_Button", d), "nextBus_Button", Btn("nextBus_Button", d),
                "buy_Button", buy, "select_Button", Btn("select_Button", d), "watchVideo_Button", watchVideo,
                "switchSkin_Button", switchSkin, "roleta_Button", roleta, "settings_Button", settingsButton,
                "exitGame_Button", exitGame,
                "money_Text", Label("money_Text", d), "xp_Text", Label("xp_Text", d), "fuel_Text", Label("fuel_Text", d),
                "nameBus_Text", Label("nameBus_Text", d), "priceBus_Text", Label("priceBus_Text", d),
                "panelDefault_Animator", defaultPanel);

            Animator skinPanel = Panel("panelSkin", canvas, false);
            Transform s = skinPanel.transform;
            language.panelSkins_Text = Label("panelSkins_Text", s);
            language.colors_Text = Label("colors_Text", s);
            language.skins_Text = Label("skins_Text", s);
            language.mySkins_Text = Label("mySkins_Text", s);
            Image pricePanel = Ui("panelPriceSkin", s).AddComponent<Image>();
            language.price_Text = Label("priceLabel_Text", pricePanel.transform);
            Button buySkin = Btn("buySkin_Button", s);
            language.buySkin_Text = Label("buySkin_Text", buySkin.transform);
            Set(skins, "vehicles", assets.vehicles, "dealership", dealership,
                "color_Prefab", assets.colorButton, "skin_Prefab", assets.skinButton,
                "groupColors", Ui("groupColors", s).transform, "groupSkins", Ui("groupSkins", s).transform,
                "panelPriceSkin_Image", pricePanel, "priceSkin_Text", Label("priceSkin_Text", pricePanel.transform),
                "buySkin_Button", buySkin);
            Set(dealership, "panelSkin_Animator", skinPanel);

            Animator settingsPanel = Panel("panelSettings", canvas, false);
            Button back = Btn("return_Button", settingsPanel.transform, dealership.Settings);
            language.return_Text = Label("return_Text", back.transform);
            MakeSettings(settingsPanel.gameObject, settingsPanel.transform, settingsPanel.transform, null, null, null);
            Set(dealership, "panelSettings_Animator", settingsPanel);
        }

        /// <summary>The Settings script and its widgets; graphics and controls may sit in different panels.</summary>
        static Settings MakeSettings(GameObject host, Transform graphics, Transform controls, GameObject volante, GameObject left, GameObject right)
        {
            Settings settings = host.AddComponent<Settings>();
            settings.graphics_Text = Label("graphics_Text", graphics);
            Dropdown graphicsDropdown = Ui("graphics_Dropdown", graphics).AddComponent<Dropdown>();
            settings.textureQuality_Text = Label("textureQuality_Text", graphics);
            Dropdown texture = Ui("textureQuality_Dropdown", graphics).AddComponent<Dropdown>();
            settings.antiAliasing_Text = Label("antiAliasing_Text", graphics);
            Dropdown antiAliasing = Ui("antiAliasing_Dropdown", graphics).AddComponent<Dropdown>();
            settings.shadows_Text = Label("shadows_Text", graphics);
            Dropdown shadows = Ui("shadows_Dropdown", graphics).AddComponent<Dropdown>();
            Image resolutionPanel = Ui("panelShadowsResolution", graphics).AddComponent<Image>();
            settings.shadowsQuality_Text = Label("shadowsQuality_Text", resolutionPanel.transform);
            Dropdown resolution = Ui("shadowsResolution_Dropdown", resolutionPanel.transform).AddComponent<Dropdown>();
            settings.controls_Text = Label("controls_Text", controls);
            Dropdown controlsDropdown = Ui("controls_Dropdown", controls).AddComponent<Dropdown>();
            settings.sensitivity_Text_Name = Label("sensitivityLabel_Text", controls);
            Slider sensitivity = Ui("sensitivity_Slider", controls).AddComponent<Slider>();
            sensitivity.minValue = 0.1f;
            sensitivity.maxValue = 2;
            settings.volume_Text_Name = Label("volumeLabel_Text", controls);
            Slider volume = Ui("volume_Slider", controls).AddComponent<Slider>();
            return Set(settings, "graphics_Dropdown", graphicsDropdown, "textureQuality_Dropdown", texture,
                "antiAliasing_Dropdown", antiAliasing, "shadows_Dropdows", shadows, "shadowsResolution_Dropdown", resolution,
                "controls_Dropdown", controlsDropdown, "panelShadowsResolution_Panel", resolutionPanel,
                "sensitivity_Slider", sensitivity, "sensitivity_Text", Label("sensitivity_Text", controls),
                "volume_Slider", volume, "volume_Text", Label("volume_Text", controls),
                "volante", volante, "leftArrow", left, "rightArrow", right);
        }

        static T Trigger<T>(string name, float x, float z) where T : Component
        {
            GameObject go = Make(name, null, x, 0, z);
            go.AddComponent<BoxCollider>().isTrigger = true;
            return go.AddComponent<T>();
        }

        static void Icon(Transform over)
        {
            Make(over.name + " Icon", over, 0, 6).AddComponent<FloatingIcon>().anim = Curve(WrapMode.Loop, 0, 0, 0.5f, 1, 1, 0);
        }

        void GamePlay()
        {
            MainCamera(0, 5, -10);
            Camera miniMapCamera = Make("miniMap_Camera", null, 0, 300, 0).AddComponent<Camera>();
            miniMapCamera.transform.localEulerAngles = new Vector3(90, 0, 0);
            miniMapCamera.orthographicSize = 125;
            miniMapCamera.clearFlags = CameraClearFlags.Depth;
            miniMapCamera.rect = new Rect(0.79f, 0.63f, 0.29f, 0.9f);
            Transform arrowPlayer = Make("arrowPlayer", miniMapCamera.transform, 0, 0, 250).transform;

            Transform canvas = Canvas();
            GameObject hud = Ui("panelDefault", canvas);
            Transform h = hud.transform;
            Controllers controllers = Make("Controllers", null).AddComponent<Controllers>();
            controllers.help_Text = Label("help_Text", h);
            controllers.speed_Text = Label("speed_Text", h);
            controllers.fuel_Text = Label("fuel_Text", h);
            controllers.turn_Button = Btn("turn_Button", h, controllers.Turn);
            controllers.brakeHand_Button = Btn("brakeHand_Button", h, controllers.BrakeHand);
            controllers.light_Button = Btn("light_Button", h, controllers.Lights);
            controllers.door_Button = Btn("door_Button", h);
            controllers.turn_On = Blank("turn_On"); controllers.turn_Off = Blank("turn_Off");
            controllers.brakeHand_On = Blank("brakeHand_On"); controllers.brakeHand_Off = Blank("brakeHand_Off");
            controllers.light_On = Blank("light_On"); controllers.light_Off = Blank("light_Off");
            controllers.turn_Button.image.sprite = controllers.turn_Off;
            controllers.brakeHand_Button.image.sprite = controllers.brakeHand_Off;
            controllers.light_Button.image.sprite = controllers.light_Off;
            Btn("camera_Button", h, controllers.SwitchCam);
            Btn("forward_Button", h, () => controllers.Marcha(0));
            Btn("reverse_Button", h, () => controllers.Marcha(1));
            Hold(Ui("brake_Pedal", h), () => controllers.Brake(true), () => controllers.Brake(false));
            Hold(Ui("accelerator_Pedal", h), () => controllers.Acelerador(1), () => controllers.Acelerador(0));
            GameObject left = Hold(Ui("left_Arrow", h), () => controllers.Arrow(-1), () => controllers.Arrow(0));
            GameObject right = Hold(Ui("right_Arrow", h), () => controllers.Arrow(1), () => controllers.Arrow(0));
            Hold(Ui("horn_Button", h), () => controllers.Horn(true), () => controllers.Horn(false));
            Hold(Ui("look_Area", h), () => controllers.Touching(true), () => controllers.Touching(false));
            GameObject volante = Ui("volante", h);
            volante.AddComponent<Image>();
            controllers.volante = volante.AddComponent<VolanteSystem>();

            GameObject miniMap = Ui("miniMap_Panel", canvas, 0, 731);
            Transform m = miniMap.transform;
            LanguageGaming language = Make("LanguageGaming", null).AddComponent<LanguageGaming>();
            Button mapTab = Btn("map_Tab", m), graphicsTab = Btn("graphics_Tab", m), controlsTab = Btn("controls_Tab", m);
            language.map_Text = Label("mapTab_Text", mapTab.transform);
            language.graphics_Text = Label("graphicsTab_Text", graphicsTab.transform);
            language.controls_Text = Label("controlsTab_Text", controlsTab.transform);
            GameObject graphicsPanel = Ui("graphics_Panel", m), controlsPanel = Ui("controls_Panel", m);
            GameObject cities = Ui("nameCitys_Panel", canvas);
            cities.SetActive(false);
            foreach (string city in new[] { "Central", "Norte", "Porto", "Serra", "Lago" }) Label(city + "_Text", cities.transform, city);
            controllers.settings = MakeSettings(Make("Settings", null), graphicsPanel.transform, controlsPanel.transform, volante, left, right);
            MiniMapBehaviour miniMapScript = miniMap.AddComponent<MiniMapBehaviour>();
            miniMapScript.miniMap_Camera = miniMapCamera;
            miniMapScript.arrowPlayer_Transform = arrowPlayer;
            miniMapScript.defaultPanel_Panel = hud;
            miniMapScript.graphics_Panel = graphicsPanel;
            miniMapScript.controls_Panel = controlsPanel;
            miniMapScript.nameCitys_Panel = cities;
            Set(miniMapScript, "map_Button", mapTab, "graphics_Button", graphicsTab, "controls_Button", controlsTab);
            Btn("map_Button", h, miniMapScript.ShowMiniMap);
            Btn("closeMap_Button", m, miniMapScript.ExitMiniMap);

            GameObject fuelPanel = Ui("fuel_Panel", canvas, -1280, 0);
            FuelController fuel = fuelPanel.AddComponent<FuelController>();
            fuel.arrowFuel = Ui("fuelShopNeedle", fuelPanel.transform).AddComponent<Image>().transform;
            fuel.grid = Ui("fuelGrid", fuelPanel.transform).transform;
            fuel.button = assets.fuelButton;
            fuel.percent = new List<int> { 10, 25, 50 };
            fuel.money_Text = Label("fuelMoney_Text", fuelPanel.transform);
            fuel.fuel_Text = Label("fuelLevel_Text", fuelPanel.transform);
            fuel.exit_Button = Btn("fuelExit_Button", fuelPanel.transform);

            GameObject travelPanel = Ui("travel_Panel", canvas, 1280, 0);
            SelectTravel select = travelPanel.AddComponent<SelectTravel>();
            select.travelButton_Prefab = assets.travelButton;
            select.group = Ui("travelGroup", travelPanel.transform).transform;
            select.accept = Btn("accept_Button", travelPanel.transform);
            select.exit = Btn("travelExit_Button", travelPanel.transform);
            select.miniMap_Cam = miniMapCamera;
            select.miniMap_Script = miniMapScript;
            select.panelDefault = hud;

            Transform startPos = Make("Start Position", null, 0, 0, 0).transform;
            Set(Make("StartGame", null).AddComponent<StartGame>(), "vehicles", assets.vehicles, "startPos", startPos);

            GasStation gas = Trigger<GasStation>("GasStation", 120, 40);
            Icon(gas.transform);

            StartTravel[] stations = { Trigger<StartTravel>("Station Central", -200, 100), Trigger<StartTravel>("Station Norte", 300, 600) };
            GameObject[] starts = { stations[0].gameObject, stations[1].gameObject };
            for (int i = 0; i < stations.Length; i++)
            {
                stations[i].travels = assets.travels[i];
                stations[i].newPositionCamera = Make("Station Camera", stations[i].transform, 10, 6, 10).transform;
                stations[i].selectTravel = select;
                stations[i].starts = starts;
                Icon(stations[i].transform);
            }
            foreach ((string name, float x, float z) in new[] { ("Porto", 800f, -300f), ("Serra", -900f, 700f), ("Lago", 500f, 850f) })
            {
                EndTravel end = Trigger<EndTravel>(name + " End", x, z);
                end.newPositionCamera = Make("End Camera", end.transform, 10, 6, 10).transform;
                Icon(end.transform);
            }

            EnteringDealership entering = Trigger<EnteringDealership>("Dealership Door", -60, -60);
            entering.savePosition = Make("Dealership Exit", entering.transform, 0, 0, -20).transform;
            Icon(entering.transform);
        }
    }
}
