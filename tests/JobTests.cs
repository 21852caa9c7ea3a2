/*
 * Plays the game's jobs as scripted sessions on top of GameTest. Each test begins from a fresh
 * game at the Logo scene and feeds text commands to Run: wait, tap, press, release, set, drag,
 * swipe, pinch, go, leave, speed and screen. It then checks the active scene, widget text,
 * PlayerPrefs keys and component fields, and searches Run's returned output for printed events
 * such as opened scenes, shown ads, opened URLs and quitting. Dealership and Drive take a test to
 * the showroom or to GamePlay, Drive after seeding the bus, money and ItsNew preferences.
 */
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of shared/jobs.md, played as the example plays it.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Counts non-overlapping matches of line read as a regular expression, so characters such as
    /// dots or parentheses would not be taken literally; "ad shown" has none.
    /// </summary>
    static int Count(string output, string line) { return Regex.Matches(output, line).Count; }

    [Fact]
    public void Job01_LogoOpensLoadingAfterTimeToLoad()
    {
        // 3.9 seconds must leave the logo up while 0.2 more must open Loading, so the switch falls
        // between 3.9 and 4.1 seconds.
        Run("wait 3.9");
        Assert.Equal("Logo", Scene);
        Assert.Contains("scene opened: Loading", Run("wait 0.2"));
    }

    [Fact]
    public void Job02_LoadingShowsProgressThenOpensDealershipOrGamePlay()
    {
        // By 4.5 seconds of total time the loading screen must read 90%, with its icon turned and
        // its fade group visible.
        Run("wait 4.5");
        Assert.Equal("90%", Text("percentLoading"));
        Assert.NotEqual(0, Get<Image>("loadingIcon").transform.localEulerAngles.z);
        Assert.True(Object.FindObjectOfType<CanvasGroup>().alpha > 0);
        // Without ItsNew set, loading must still show at 6.9 seconds and have given way to the
        // dealership by 7.2.
        Run("wait 2.4");
        Assert.Equal("Loading", Scene);
        Run("wait 0.3");
        Assert.Equal("Concessionaria", Scene);

        // Start builds a new game and ItsNew is set only afterwards, so the preference must be
        // read after construction; with it set, the same 7.2 seconds end in GamePlay instead.
        Start("en_US.UTF-8");
        PlayerPrefs.SetInt("ItsNew", 1);
        Run("wait 7.2");
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void Job03_StartAdShowsOnceAfterLoadingAndButtonAdOnEachTap()
    {
        // Count is applied to each Run's own output, so 0, 1 and 2 are counts for that stretch
        // alone: no ad in the first 4.5 seconds, exactly one by 8 seconds (when StartAd is gone),
        // then one per tap.
        Assert.Equal(0, Count(Run("wait 4.5"), "ad shown"));
        Assert.NotNull(Game.Find("StartAd"));
        Assert.Equal(1, Count(Run("wait 3.5"), "ad shown"));
        Assert.Null(Game.Find("StartAd"));
        Assert.Equal(2, Count(Run("tap watchVideo_Button", "tap watchVideo_Button"), "ad shown"));
    }

    [Fact]
    public void Job04_BrowseShowsTheSavedBusAndWrapsBothWays()
    {
        // Bus 1 and its fuel of 57.9 are saved before the dealership opens; the label must show
        // 57%, so the value is cut, not rounded.
        PlayerPrefs.SetInt("Bus", 1);
        PlayerPrefs.SetFloat("1_Fuel", 57.9f);
        Dealership();
        Assert.Equal("Rodoviario", Text("nameBus_Text"));
        Assert.Equal(Money(45000), Text("priceBus_Text"));
        // Money builds the expected text with the current culture's C2 currency format; with no
        // Money set by this test, the balance shown must be 30500.
        Assert.Equal(Money(30500), Text("money_Text"));
        Assert.Equal("0xp", Text("xp_Text"));
        Assert.Equal("57%", Text("fuel_Text"));
        BusBehaviour bus = Object.FindObjectOfType<BusBehaviour>();
        // In the showroom neither the driving behaviour nor the camera behaviour may run on the
        // displayed bus.
        Assert.False(bus.enabled || bus.GetComponent<CameraBehaviour>().enabled);
        float heading = bus.transform.eulerAngles.y;
        Run("wait 1");
        // The showroom bus must turn 10 degrees in one second; precision 0 rounds both sides to
        // whole degrees before comparing.
        Assert.Equal(heading + 10, bus.transform.eulerAngles.y, 0);

        // From bus 1, previous goes to bus 0 (Urbano, full fuel since this test saved no 0_Fuel),
        // previous again wraps to the last bus, Articulado, and next wraps back to bus 0.
        Run("tap previousBus_Button");
        Assert.Equal("Urbano", Text("nameBus_Text"));
        Assert.Equal("100%", Text("fuel_Text"));
        Run("tap previousBus_Button");
        Assert.Equal("Articulado", Text("nameBus_Text"));
        Run("tap nextBus_Button");
        Assert.Equal("Urbano", Text("nameBus_Text"));
    }

    [Fact]
    public void Job05_BuyTakesThePriceAndOwnsTheBus()
    {
        Dealership();
        // Buying Urbano from the 30500 balance must leave 10500, so its price is 20000; the
        // purchase is stored as 0_Buyed and the buy button gives way to enabled select and skin
        // buttons.
        Run("tap buy_Button");
        Assert.Equal(10500, PlayerPrefs.GetInt("Money"));
        Assert.Equal(Money(10500), Text("money_Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("0_Buyed"));
        Assert.Null(Game.Find("buy_Button"));
        Assert.True(Get<Button>("select_Button").interactable && Get<Button>("switchSkin_Button").interactable);
        // With 10500 left, the next bus, priced 45000, must show neither a buy nor a select
        // button.
        Run("tap nextBus_Button");
        Assert.Null(Game.Find("buy_Button"));
        Assert.Null(Game.Find("select_Button"));
    }

    [Fact]
    public void Job06_SelectSavesTheBusAndOpensGamePlayWithIt()
    {
        // 50000 covers the 45000 Rodoviario, so next, buy and select run back to back and reach
        // Loading.
        PlayerPrefs.SetInt("Money", 50000);
        Dealership();
        Assert.Contains("scene opened: Loading", Run("tap nextBus_Button", "tap buy_Button", "tap select_Button"));
        // Select must store ItsNew and bus index 1; the spawned bus named Rodoviario(Clone) shows
        // the saved index picked the second bus.
        Assert.Equal(1, PlayerPrefs.GetInt("ItsNew"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bus"));
        Run("wait 3.2");
        Assert.Equal("GamePlay", Scene);
        Assert.Equal("Rodoviario(Clone)", Object.FindObjectOfType<BusBehaviour>().name);
    }

    [Fact]
    public void Job07_SkinsAndSettingsPanelsAndQuit()
    {
        Dealership();
        // The skin panel opens through its Animator's Show flag; while it is up the browser arrows
        // and select are removed and settings and exit are disabled, and a second tap reverses all
        // of it.
        Run("tap buy_Button", "tap switchSkin_Button");
        Assert.True(Get<Animator>("panelSkin").GetBool("Show"));
        Assert.Null(Game.Find("nextBus_Button"));
        Assert.Null(Game.Find("select_Button"));
        Assert.False(Get<Button>("settings_Button").interactable || Get<Button>("exitGame_Button").interactable);
        Run("tap switchSkin_Button");
        Assert.False(Get<Animator>("panelSkin").GetBool("Show"));
        Assert.NotNull(Game.Find("nextBus_Button"));
        Assert.True(Get<Button>("settings_Button").interactable);

        // Settings swaps the default panel for the settings panel and turns the main camera to 180
        // degrees of yaw; return restores 0, each compared to one decimal.
        Run("tap settings_Button");
        Assert.True(Get<Animator>("panelSettings").GetBool("Show"));
        Assert.False(Get<Animator>("panelDefault").GetBool("Show"));
        Assert.Equal(180, Camera.main.transform.eulerAngles.y, 1);
        Run("tap return_Button");
        Assert.True(Get<Animator>("panelDefault").GetBool("Show"));
        Assert.Equal(0, Camera.main.transform.eulerAngles.y, 1);
        // game.quit must stay false until exit is tapped, and that tap must also print a quit
        // line.
        Assert.False(game.quit);
        Assert.Contains("quit", Run("tap exitGame_Button"));
        Assert.True(game.quit);
    }

    [Fact]
    public void Job08_PaintColoursAndSkinsAndKeepTheChoice()
    {
        Dealership();
        // paint is the bus 0 skin material held by the game's assets, so colour and texture
        // changes made by the buttons show on this same object.
        Material paint = game.assets.vehicles.bus[0].skin;
        // The #n suffix picks among objects sharing a name; #1 maps to colors[0], so counting
        // starts at one. Choosing a colour saves its name as 0_Skin and costs nothing, leaving
        // 10500.
        Run("tap buy_Button", "tap switchSkin_Button", "tap color_Button(Clone)#1");
        Assert.Equal(game.assets.vehicles.colors[0].color, paint.color);
        Assert.Equal("Red", PlayerPrefs.GetString("0_Skin"));
        Assert.Equal(10500, PlayerPrefs.GetInt("Money"));

        // Skin #2 puts the Sunset texture on the paint and shows its 1200 price; buySkin then
        // charges it, 10500 - 1200 = 9300, and saves Sunset as 0_Skin.
        Run("tap skin_Button(Clone)#2");
        Assert.Equal("Sunset", paint.mainTexture.name);
        Assert.Equal(Money(1200), Text("priceSkin_Text"));
        Run("tap buySkin_Button");
        Assert.Equal(9300, PlayerPrefs.GetInt("Money"));
        Assert.Equal("Sunset", PlayerPrefs.GetString("0_Skin"));

        Run("tap switchSkin_Button", "tap nextBus_Button", "tap previousBus_Button");
        Assert.Equal("Sunset", paint.mainTexture.name);
        // Clearing the texture means GamePlay must put Sunset back from the saved choice rather
        // than keep what the dealership left.
        paint.mainTexture = null;
        Run("tap select_Button", "wait 3.3");
        Assert.Equal("GamePlay", Scene);
        Assert.Equal("Sunset", paint.mainTexture.name);
    }

    [Theory]
    [InlineData("pt_BR.UTF-8", "Dinheiro", "Gráficos", "Mapa", "Combustível: 100")]
    [InlineData("es_ES.UTF-8", "Dinero", "Gráficos", "Mapa", "Combustible: 100")]
    [InlineData("en_US.UTF-8", "Money", "Graphics", "Map", "Fuel: 100")]
    public void Job09_LabelsFollowTheSystemLanguage(string lang, string money, string graphics, string map, string fuel)
    {
        // Start sets LANG before constructing the game; Portuguese and Spanish share the Gráficos
        // label.
        Start(lang);
        Dealership();
        Assert.Equal(money, Text("moneyLabel_Text"));
        Assert.Equal(graphics, Text("graphics_Text"));
        // Buying and selecting the default bus reaches GamePlay, where the tab labels and the fuel
        // readout must use the same language.
        Run("tap buy_Button", "tap select_Button", "wait 3.3");
        Assert.Equal(map, Text("mapTab_Text"));
        Assert.Equal(graphics, Text("graphicsTab_Text"));
        Assert.Equal(fuel, Text("fuel_Text"));
    }

    [Fact]
    public void Job10_SettingsLoadDefaultsApplyAndSaveChanges()
    {
        Dealership();
        Run("tap settings_Button");
        // On first open the graphics dropdown must mirror the current quality level, and
        // anti-aliasing must show index 2 while Anti_Aliasing is saved as 4.
        Assert.Equal(QualitySettings.GetQualityLevel(), Get<Dropdown>("graphics_Dropdown").value);
        Assert.Equal(2, Get<Dropdown>("antiAliasing_Dropdown").value);
        Assert.Equal(4, PlayerPrefs.GetInt("Anti_Aliasing"));

        // Graphics 0 must also turn shadows off, save Shadows 0 and remove the shadow resolution
        // panel.
        Run("set graphics_Dropdown 0");
        Assert.Equal(0, PlayerPrefs.GetInt("Graphics"));
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
        Assert.Equal(0, PlayerPrefs.GetInt("Shadows"));
        Assert.Null(Game.Find("panelShadowsResolution"));
        // shadows_Dropdown is set first because the resolution panel was removed while shadows
        // were off; the sliders' 0.25 and 1.5 must show as 25% and 150%.
        Run("set shadows_Dropdown 1", "set shadowsResolution_Dropdown 3", "set textureQuality_Dropdown 1", "set volume_Slider 0.25", "set sensitivity_Slider 1.5");
        Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
        Assert.Equal(ShadowResolution.VeryHigh, QualitySettings.shadowResolution);
        Assert.Equal(1, QualitySettings.masterTextureLimit);
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.Equal("25%", Text("volume_Text"));
        Assert.Equal("150%", Text("sensitivity_Text"));

        // The quality level is changed outside the game; on reaching GamePlay the saved VeryHigh
        // shadow resolution must still apply, so saved settings are reapplied on load.
        QualitySettings.SetQualityLevel(2);
        Run("tap return_Button", "tap buy_Button", "tap select_Button", "wait 3.3");
        Assert.Equal(ShadowResolution.VeryHigh, QualitySettings.shadowResolution);
        // The in-game settings, reached through the map screen, must show the shadows choice and
        // the 1.5 sensitivity saved in the dealership.
        Run("tap map_Button", "tap graphics_Tab");
        Assert.Equal(1, Get<Dropdown>("shadows_Dropdown").value);
        // Control mode 1 must show the steering wheel and no left arrow; mode 2 neither the wheel
        // nor the right arrow, and is saved as Controls 2.
        Run("tap controls_Tab", "set controls_Dropdown 1");
        Assert.Equal(1.5f, Get<Slider>("sensitivity_Slider").value);
        Assert.NotNull(Game.Find("volante"));
        Assert.Null(Game.Find("left_Arrow"));
        Run("set controls_Dropdown 2");
        Assert.Null(Game.Find("volante"));
        Assert.Null(Game.Find("right_Arrow"));
        Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
    }

    [Fact]
    public void Job11_StartAtTheStartSpotThenAtTheSavedPlace()
    {
        // A bus with no saved place must start at the origin with full fuel.
        BusBehaviour bus = Drive();
        Assert.Equal(Vector3.zero, bus.transform.position);
        Assert.Equal(100, Controls.fuel);
        bus.transform.position = new Vector3(10, 0, 20);
        bus.transform.eulerAngles = new Vector3(0, 90, 0);
        Controls.fuel = 42;
        // Save stores money, XP and the bus's place, heading and fuel under keys prefixed with bus
        // index 0; the third argument is passed as null here.
        Object.FindObjectOfType<StartGame>().Save(1234, 56, null);
        Assert.Equal(20, PlayerPrefs.GetFloat("0_PosZ"));
        Assert.Equal(90, PlayerPrefs.GetFloat("0_RotY"), 3);
        Assert.Equal(42, PlayerPrefs.GetFloat("0_Fuel"));
        Assert.Equal(1234, PlayerPrefs.GetInt("Money"));
        Assert.Equal(56, PlayerPrefs.GetInt("XP"));

        // A second Drive with the saved money must put the bus back at the saved position, 90
        // degree heading and 42 fuel.
        bus = Drive(0, 1234);
        Assert.Equal(new Vector3(10, 0, 20), bus.transform.position);
        Assert.Equal(90, bus.transform.eulerAngles.y, 3);
        Assert.Equal(42, Controls.fuel);
    }

    [Fact]
    public void Job12_DriveWithEngineThrottleBrakeAndFuel()
    {
        BusBehaviour bus = Drive();
        Controllers c = Controls;
        // The engine hum must already be playing but silent before the engine is turned on.
        AudioSource hum = (AudioSource)Inspector.Get(bus, "engine"), onEngine = (AudioSource)Inspector.Get(bus, "onEngine");
        Assert.True(hum.isPlaying);
        Assert.Equal(0, hum.volume);
        // The accelerator is pressed here and held until much later, so the brake, reverse and
        // empty-tank checks all run with it down. After 0.25 s the throttle must be about 0.5, and
        // 0.5 s later collider 2 must get 750 torque.
        Run("tap turn_Button", "press accelerator_Pedal", "wait 0.25");
        Assert.True(c.isTurn);
        Assert.Equal(0.5f, c.vertical, 1);
        Run("wait 0.5");
        Assert.Equal(750, bus.wheels_Colliders[2].motorTorque);
        Assert.True(onEngine.isPlaying);
        Assert.True(hum.volume > 0);

        // At 80 km/h for 10 s the start sound must have ended, and fuel, 100 at ignition, must be
        // 99 to one decimal after about 10.75 s of running.
        Run("speed 80", "wait 10");
        Assert.False(onEngine.isPlaying);
        Assert.Equal("80Km/h", Text("speed_Text"));
        Assert.Equal(99, c.fuel, 1);
        Assert.Equal("Fuel: 99", Text("fuel_Text"));
        // The needle's -160 degrees at 80 km/h reads back as 200 because localEulerAngles wraps
        // into 0 to 360.
        Assert.Equal(360 - 160, ((Transform)Inspector.Get(bus, "speedArrow")).localEulerAngles.z, 1);
        Assert.Equal(1, ((Material)Inspector.Get(bus, "panel")).GetFloat("_EmissionForce"));
        Material lights = (Material)Inspector.Get(bus, "light");
        // Holding the right arrow must light the right signal above 0.8 within half a second, and
        // a reading a second later must match it to one decimal.
        Run("press right_Arrow", "wait 0.5");
        float lit = lights.GetFloat("_SignalingRightForce");
        Assert.True(lit > 0.8f);
        Run("wait 1");
        Assert.Equal(lit, lights.GetFloat("_SignalingRightForce"), 1);
        Run("release right_Arrow");

        // With the accelerator still held the brake must win: 5000 brake torque and no motor
        // torque, plus the brake sound and brake light.
        Run("press brake_Pedal", "wait 0.1");
        Assert.Equal(5000, bus.wheels_Colliders[3].brakeTorque);
        Assert.Equal(0, bus.wheels_Colliders[3].motorTorque);
        Assert.True(((AudioSource)Inspector.Get(bus, "brake")).isPlaying);
        Assert.Equal(1, ((Material)Inspector.Get(bus, "light")).GetFloat("_SignalingBrakeForce"));
        // Reverse with the accelerator still down must give -250 on collider 2, a third of the
        // forward 750 with the opposite sign.
        Run("release brake_Pedal", "tap reverse_Button", "wait 0.1");
        Assert.Equal(-250, bus.wheels_Colliders[2].motorTorque);

        // 0.01 fuel runs out within 0.2 s: the engine must stop, fuel must rest at 0 rather than
        // go negative, and the off sound, silent hum and low-fuel help must follow.
        c.fuel = 0.01f;
        Run("wait 0.2");
        Assert.False(c.isTurn);
        Assert.Equal(0, c.fuel);
        Assert.True(((AudioSource)Inspector.Get(bus, "offEngine")).isPlaying);
        Assert.Equal(0, hum.volume);
        Assert.Equal("Low fuel!", Text("help_Text"));
        // Once the pedal is released after the engine died, no motor torque may remain on collider
        // 2.
        Run("release accelerator_Pedal", "wait 0.1");
        Assert.Equal(0, bus.wheels_Colliders[2].motorTorque);
    }

    [Fact]
    public void Job13_SteeringWheelTurnsToItsLimitAndComesBack()
    {
        // Control mode 1 is saved before driving so the steering wheel exists in GamePlay.
        PlayerPrefs.SetInt("Controls", 1);
        BusBehaviour bus = Drive();
        VolanteSystem volante = Get<VolanteSystem>("volante");
        // A drag of 100 must give half the wheel's range and a 22.5 degree steer on collider 0;
        // the wheel's 260 is the wrapped form of -100. The larger drag of 500 must clamp at 1.
        Run("drag volante 100", "wait 0.1");
        Assert.Equal(0.5f, volante.GetClampedValue());
        Assert.Equal(22.5f, bus.wheels_Colliders[0].steerAngle, 1);
        Assert.Equal(260, volante.transform.localEulerAngles.z, 1);
        Run("drag volante 500");
        Assert.Equal(1, volante.GetClampedValue());
        // After release the wheel and the steer angle must both return to 0 within a second.
        Run("release volante", "wait 1");
        Assert.Equal(0, volante.GetClampedValue());
        Assert.Equal(0, bus.wheels_Colliders[0].steerAngle);
    }

    [Fact]
    public void Job14_HornSoundsWhilePressed()
    {
        AudioSource horn = (AudioSource)Inspector.Get(Drive(), "horn");
        // The horn must play only while the button is held.
        Run("press horn_Button");
        Assert.True(horn.isPlaying);
        Run("release horn_Button");
        Assert.False(horn.isPlaying);
    }

    [Fact]
    public void Job15_CamerasTakeTurnsAndFirstPersonLookIsClamped()
    {
        BusBehaviour bus = Drive();
        CameraBehaviour views = bus.GetComponent<CameraBehaviour>();
        Transform cam = Camera.main.transform;
        // The main camera starts at the first-person mount; a 1000 swipe while the look area is
        // held must stop touchX at 30.
        Assert.Equal(((Transform)Inspector.Get(views, "firstPos")).position, cam.position);
        Run("press look_Area", "swipe 1000 0", "release look_Area");
        Assert.Equal(30, Controls.touchX);
        // Each tap moves to the next view: behind the bus at (0, 3, -7) while the bus sits at the
        // origin, then the wheel view, then the observation view, and a fourth tap wraps to index
        // 0.
        Run("tap camera_Button");
        Assert.Equal(new Vector3(0, 3, -7), cam.position);
        Run("tap camera_Button");
        Assert.Equal(((Transform)Inspector.Get(views, "wheelPos")).position, cam.position);
        Run("tap camera_Button");
        Assert.Equal(((Transform)Inspector.Get(views, "observationVision")).position, cam.position);
        Run("tap camera_Button");
        Assert.Equal(0, Controls.indexCam);
        // Blocking the view must push the camera index to 1 within 0.1 s.
        views.blockVision = true;
        Run("wait 0.1");
        Assert.Equal(1, Controls.indexCam);
    }

    [Fact]
    public void Job16_RefuelAtTheGasStation()
    {
        Drive();
        // Fuel is lowered to 50 so the refuel options have room to fill.
        Controls.fuel = 50;
        Run("go GasStation", "wait 0.1");
        Assert.Equal("Stop and turn the engine off", Text("help_Text"));
        // The fuel panel must still sit off screen at -1280 about 2.9 s after arrival and be at 0
        // by 3.2 s, with time stopped and sound muted while it is open.
        Run("wait 2.8");
        Assert.Equal(-1280, Get<FuelController>("fuel_Panel").transform.localPosition.x);
        Run("wait 0.3");
        Assert.Equal(0, Get<FuelController>("fuel_Panel").transform.localPosition.x);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        // Option #2 must show a price of 75 and, from 50 fuel, fill to 75 and take 1000 - 75 =
        // 925; afterwards option #3 must be disabled.
        Assert.Equal("Price: " + Money(75), Text("price_Text#2"));
        Assert.True(Get<Button>("fuel_Button(Clone)#3").interactable && Get<Button>("fuel_Button(Clone)#4").interactable);

        Run("tap fuel_Button(Clone)#2");
        Assert.Equal(75, Controls.fuel);
        Assert.Equal(925, PlayerPrefs.GetInt("Money"));
        Assert.Equal(75, PlayerPrefs.GetFloat("0_Fuel"));
        Assert.False(Get<Button>("fuel_Button(Clone)#3").interactable);
        // Leaving restores time scale and volume to 1 and moves the panel back to -1280.
        Run("tap fuelExit_Button");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(-1280, Get<FuelController>("fuel_Panel").transform.localPosition.x);
    }

    [Fact]
    public void Job17_StartATripFromAStation()
    {
        Drive();
        // The engine is on before arriving; the station must ask for the handbrake and an open
        // door.
        Run("tap turn_Button", "go Station Central", "wait 0.1");
        Assert.Equal("Pull the handbrake and open the door", Text("help_Text"));
        // After the door opens the travel panel must still be off screen at 3.9 s and in place by
        // 4.1 s.
        Run("tap brakeHand_Button", "wait 0.1", "tap door_Button", "wait 3.9");
        Assert.Equal(1280, Get<SelectTravel>("travel_Panel").transform.localPosition.x);
        Run("wait 0.2");
        Assert.Equal(0, Get<SelectTravel>("travel_Panel").transform.localPosition.x);
        // Option #2 must be Central to Serra paying 800 and 90 XP, and accept stays disabled until
        // a trip is picked.
        Assert.Contains("Serra_Text: Serra", Run("screen"));
        Assert.Equal("Central p/ Serra", Text("destiny_Text#2"));
        Assert.Equal(Money(800), Text("pay_Text#2"));
        Assert.Equal("XP: 90", Text("xp_Text#2"));
        Assert.False(Get<Button>("accept_Button").interactable);

        Camera map = Get<Camera>("miniMap_Camera");
        float x = map.transform.position.x;
        // Picking the trip must pan the minimap camera more than 100 units to the left within a
        // second.
        Run("tap travel_Button(Clone)#2", "wait 1");
        Assert.True(map.transform.position.x < x - 100);
        // Accepting must hand the pay to the Serra end point, save the bus place and the trip
        // (IsTraveling, Money_Travel, XP_Travel), close the panel, reset the map size to 125 and
        // take Serra_Text off the screen.
        Run("tap accept_Button");
        Assert.Equal(800, Get<EndTravel>("Serra End").money);
        Assert.True(PlayerPrefs.HasKey("0_PosX"));
        Assert.Equal("Serra", PlayerPrefs.GetString("IsTraveling"));
        Assert.Equal(800, PlayerPrefs.GetInt("Money_Travel"));
        Assert.Equal(90, PlayerPrefs.GetInt("XP_Travel"));
        Assert.Equal(1280, Get<SelectTravel>("travel_Panel").transform.localPosition.x);
        Assert.Equal(125, map.orthographicSize);
        Assert.DoesNotContain("Serra_Text", Run("screen"));
    }

    [Fact]
    public void Job18_EndATripPaysOnceAndBringsTheStationsBack()
    {
        // A Porto trip worth 500 and 50 XP is seeded as in progress before driving with 100 money.
        PlayerPrefs.SetString("IsTraveling", "Porto");
        PlayerPrefs.SetInt("Money_Travel", 500);
        PlayerPrefs.SetInt("XP_Travel", 50);
        Drive(0, 100);
        // At the end point with handbrake and open door, 100 + 500 = 600 money and 50 XP must be
        // paid and the trip key deleted.
        Run("tap turn_Button", "go Porto End", "wait 0.1", "tap brakeHand_Button", "wait 0.1", "tap door_Button", "wait 0.1");
        Assert.Equal(600, PlayerPrefs.GetInt("Money"));
        Assert.Equal(50, PlayerPrefs.GetInt("XP"));
        Assert.False(PlayerPrefs.HasKey("IsTraveling"));
        Assert.Equal("Trip complete! Close the door and drive on", Text("help_Text"));
        // A further second at the end point must not pay again.
        Run("wait 1");
        Assert.Equal(600, PlayerPrefs.GetInt("Money"));

        // The stations stay hidden until the door is closed, the handbrake released and the end
        // point left; then the end point goes and the stations return.
        Assert.Null(Game.Find("Station Central"));
        Run("tap door_Button", "wait 0.1", "tap brakeHand_Button", "leave", "wait 0.1");
        Assert.Null(Game.Find("Porto End"));
        Assert.NotNull(Game.Find("Station Central"));
        Assert.NotNull(Game.Find("Station Norte"));

        // A second full trip through option #1 must end at Porto and pay the same amounts: 600 +
        // 500 = 1100 money and 50 + 50 = 100 XP. The 4.1 s wait lets the travel panel finish
        // opening before the tap.
        Run("go Station Central", "wait 0.1", "tap brakeHand_Button", "wait 0.1", "tap door_Button", "wait 4.1",
            "tap travel_Button(Clone)#1", "tap accept_Button", "tap door_Button", "tap brakeHand_Button",
            "go Porto End", "wait 0.1", "tap brakeHand_Button", "wait 0.1", "tap door_Button", "wait 0.1");
        Assert.Equal(1100, PlayerPrefs.GetInt("Money"));
        Assert.Equal(100, PlayerPrefs.GetInt("XP"));
        Assert.False(PlayerPrefs.HasKey("IsTraveling"));
    }

    [Fact]
    public void Job19_ATripInProgressResumesAtItsEndPoint()
    {
        // A trip saved as in progress must, on load, hide the stations and other end point checked
        // here and give the Lago end point the saved pay and XP.
        PlayerPrefs.SetString("IsTraveling", "Lago");
        PlayerPrefs.SetInt("Money_Travel", 650);
        PlayerPrefs.SetInt("XP_Travel", 70);
        Drive();
        Assert.Null(Game.Find("Station Central"));
        Assert.Null(Game.Find("Station Norte"));
        Assert.Null(Game.Find("Porto End"));
        EndTravel end = Get<EndTravel>("Lago End");
        Assert.Equal(650, end.money);
        Assert.Equal(70, end.xp);
    }

    [Fact]
    public void Job20_EnterTheDealershipWithTheEngineOff()
    {
        Drive();
        // With the engine running the door only asks for the engine off; turning it off must open
        // the dealership within 0.1 s, save the bus place with Z -80 and leave Drive's 1000 money
        // unchanged.
        Run("tap turn_Button", "go Dealership Door", "wait 0.1");
        Assert.Equal("Stop and turn the engine off", Text("help_Text"));
        Assert.Equal("GamePlay", Scene);
        Run("tap turn_Button", "wait 0.1");
        Assert.Equal("Concessionaria", Scene);
        Assert.Equal(-80, PlayerPrefs.GetFloat("0_PosZ"));
        Assert.Equal(1000, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void Job21_MiniMapFollowsThenPansAndZoomsWithinBounds()
    {
        BusBehaviour bus = Drive();
        // The minimap camera must follow the bus at height 300 and the player arrow take the bus's
        // 90 degree heading.
        bus.transform.position = new Vector3(50, 0, 70);
        bus.transform.eulerAngles = new Vector3(0, 90, 0);
        Run("wait 0.1");
        Camera map = Get<Camera>("miniMap_Camera");
        Assert.Equal(new Vector3(50, 300, 70), map.transform.position);
        Assert.Equal(90, Game.Find("arrowPlayer").transform.eulerAngles.y, 1);

        // Opening the map must stop time and pause audio; this pan and pinch must leave the camera
        // at x 0 and size 185.
        Run("tap map_Button", "swipe 30 0", "pinch 20");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(0, map.transform.position.x, 1);
        Assert.Equal(185, map.orthographicSize);
        // From -1465 a pan of 30 must end at -1470, less than a full move, so the pan stops at a
        // bound; two large pinches must leave the size at 180.
        map.transform.position = new Vector3(-1465, 300, 0);
        Run("swipe 30 0", "pinch 200", "pinch 200");
        Assert.Equal(-1470, map.transform.position.x);
        Assert.Equal(180, map.orthographicSize);

        // Each tab must show its own panel and remove the others checked here.
        Run("tap graphics_Tab");
        Assert.NotNull(Game.Find("graphics_Panel"));
        Assert.Null(Game.Find("controls_Panel"));
        Run("tap controls_Tab");
        Assert.Null(Game.Find("graphics_Panel"));
        Run("tap map_Tab");
        Assert.Null(Game.Find("controls_Panel"));
        // Closing the map restores time, audio and the 125 map size.
        Run("tap closeMap_Button");
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal(125, map.orthographicSize);
    }

    [Fact]
    public void Job22_LinkOpensItsUrl()
    {
        Dealership();
        // The link must print the address it opens, Scenes.LinkUrl.
        Assert.Contains("url opened: " + Scenes.LinkUrl, Run("tap link_Button"));
    }

    [Fact]
    public void Job23_FloatingIconBobsAlongItsCurve()
    {
        Drive();
        Transform icon = Game.Find("GasStation Icon").transform;
        // Icon height is sampled three times after Drive; the third sample must fall back in the
        // first's band, so the bob repeats instead of drifting.
        Run("wait 0.85");
        Assert.InRange(icon.position.y, 6.8f, 7);
        Run("wait 1");
        Assert.InRange(icon.position.y, 6, 6.2f);
        Run("wait 0.85");
        Assert.InRange(icon.position.y, 6.8f, 7);
    }
}
