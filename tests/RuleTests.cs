/*
 * Drives the game through scripted command strings such as tap, press, release, wait, speed, key,
 * set, go and leave, starting each fact from a helper like Dealership or Drive. The checks read
 * saved PlayerPrefs, objects found by name, component fields and on-screen text. Because
 * PlayerPrefs, Input and the object list are static in the stubs, each fact sets only the keys it
 * needs and relies on the rest being at their defaults.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Paint_SkinsArePreviewedFreeButSavedOnlyWhenOwned()
    {
        // Money starts at 20400 and ends at 100, so buying the bus and the Stripes skin together
        // costs 20300, while tapping skin #2 first only previews Sunset on the material and saves
        // no 0_Skin key.
        PlayerPrefs.SetInt("Money", 20400);
        Dealership();
        Material paint = game.assets.vehicles.bus[0].skin;
        Run("tap buy_Button", "tap switchSkin_Button", "tap skin_Button(Clone)#2");
        Assert.Equal("Sunset", paint.mainTexture.name);
        Assert.NotNull(Game.Find("panelPriceSkin"));
        Assert.Null(Game.Find("buySkin_Button"));
        Assert.False(PlayerPrefs.HasKey("0_Skin"));

        Run("tap skin_Button(Clone)#1", "tap buySkin_Button");
        Assert.Equal(100, PlayerPrefs.GetInt("Money"));
        // Picking a colour and then the already owned Stripes skin saves it as 0_Skin, shows no
        // price panel and leaves money at 100, so reselecting an owned skin is free.
        Run("tap color_Button(Clone)#2", "tap skin_Button(Clone)#1");
        Assert.Equal("Stripes", PlayerPrefs.GetString("0_Skin"));
        Assert.Null(Game.Find("panelPriceSkin"));
        Assert.Equal(100, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void Select_WorksFromTheDealershipsFirstFrame()
    {
        PlayerPrefs.SetInt("0_Buyed", 1);
        // Waits in 0.02 s steps, at most 600 of them (12 s), only until the scene becomes
        // Concessionaria, so the select tap lands on the dealership's first frames.
        for (int i = 0; i < 600 && Scene != "Concessionaria"; i++) Run("wait 0.02");
        Run("tap select_Button", "wait 3.2");
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void Drive_HandbrakeAndLightsWorkOnlyWithTheEngineOn()
    {
        BusBehaviour bus = Drive();
        Controllers c = Controls;
        // With the engine off, the handbrake and light taps change nothing. Turning the engine off
        // later clears all three flags, removes the front light and plays offEngine.
        Run("tap brakeHand_Button", "tap light_Button");
        Assert.False(c.isBrakeHand || c.light);
        Run("tap turn_Button", "tap brakeHand_Button", "tap light_Button");
        Assert.True(c.isBrakeHand && c.light);
        Assert.NotNull(Game.Find("Light FL"));
        Assert.Equal("light_On", c.light_Button.image.sprite.name);
        Run("tap turn_Button");
        Assert.False(c.isTurn || c.isBrakeHand || c.light);
        Assert.Null(Game.Find("Light FL"));
        Assert.True(((AudioSource)Inspector.Get(bus, "offEngine")).isPlaying);

        // With fuel at 0, the turn tap cannot start the engine, and its button keeps the turn_Off
        // sprite.
        c.fuel = 0;
        Run("tap turn_Button");
        Assert.False(c.isTurn);
        Assert.Equal("turn_Off", c.turn_Button.image.sprite.name);
    }

    [Fact]
    public void Drive_SteeringAddsArrowsWheelAndKeyboardTimesSensitivity()
    {
        // Sensitivity 2 scales every input: the right arrow alone gives horizontal 2, and the
        // keyboard axis at -0.25 gives -0.25 × 2 = -0.5, which yields a steer angle of -22.5 on
        // wheel 1 and switches the signal to the left.
        PlayerPrefs.SetFloat("Sensitivity", 2);
        BusBehaviour bus = Drive();
        Run("tap turn_Button", "press right_Arrow", "wait 1");
        Assert.Equal(2, Controls.horizontal);
        Material lights = (Material)Inspector.Get(bus, "light");
        Assert.True(lights.GetFloat("_SignalingRightForce") > 0);
        Assert.Equal(0, lights.GetFloat("_SignalingLeftForce"));
        Run("release right_Arrow", "wait 1", "key Horizontal -0.25", "wait 0.1");
        Assert.Equal(-0.5f, Controls.horizontal, 2);
        Assert.Equal(-22.5f, bus.wheels_Colliders[1].steerAngle, 1);
        Assert.True(lights.GetFloat("_SignalingLeftForce") > 0);
        Assert.Equal(0, lights.GetFloat("_SignalingRightForce"));
    }

    [Fact]
    public void Drive_BrakeLightAndSoundOnlyAboveTwoKmh()
    {
        BusBehaviour bus = Drive();
        Material lights = (Material)Inspector.Get(bus, "light");
        AudioSource brake = (AudioSource)Inspector.Get(bus, "brake");
        // Braking while standing still leaves the brake light force and the brake volume at 0. At
        // speed 30 the force becomes 1, and releasing the pedal resets it and stops the sound.
        Run("tap turn_Button", "press brake_Pedal", "wait 0.1");
        Assert.Equal(0, lights.GetFloat("_SignalingBrakeForce"));
        Assert.Equal(0, brake.volume);
        Run("speed 30", "wait 0.1");
        Assert.Equal(1, lights.GetFloat("_SignalingBrakeForce"));
        Run("release brake_Pedal", "wait 0.1");
        Assert.Equal(0, lights.GetFloat("_SignalingBrakeForce"));
        Assert.False(brake.isPlaying);
    }

    [Fact]
    public void Refuel_OfferedOnlyStoppedWithTheEngineOffAndRoomInTheTank()
    {
        Drive();
        // The help text changes with the state: a full tank first, then moving at 20, then stopped
        // with the engine on. After 3.5 s stopped, time scale is still 1, and leaving clears the
        // text.
        Run("go GasStation", "wait 0.1");
        Assert.Equal("The tank is full", Text("help_Text"));
        Controls.fuel = 50;
        Run("tap turn_Button", "speed 20", "wait 0.1");
        Assert.Equal("Slow down and stop", Text("help_Text"));
        Run("speed 0", "wait 3.5");
        Assert.Equal("Stop and turn the engine off", Text("help_Text"));
        Assert.Equal(1, Time.timeScale);
        Run("leave", "wait 0.1");
        Assert.Equal("", Text("help_Text"));
    }

    [Fact]
    public void Refuel_PackagesAreEnabledOnlyWhenTheyFitAndArePaidFor()
    {
        Drive();
        // At fuel 80, package #2 is disabled while #1 and #4 are enabled, and tapping the disabled
        // #2 leaves the fuel at 80.
        Controls.fuel = 80;
        Run("go GasStation", "wait 3.2");
        Assert.True(Get<Button>("fuel_Button(Clone)#1").interactable);
        Assert.False(Get<Button>("fuel_Button(Clone)#2").interactable);
        Assert.True(Get<Button>("fuel_Button(Clone)#4").interactable);
        Run("tap fuel_Button(Clone)#2");
        Assert.Equal(80, Controls.fuel);

        // From fuel 30.5 and money 1000, the taps on #1 and #4 cost 30 and 178 and leave the tank
        // at 100.5, after which #4 no longer fits.
        Controls.fuel = 30.5f;
        Run("tap fuel_Button(Clone)#1");
        Assert.Equal("Price: " + Money(178), Text("price_Text#4"));
        Run("tap fuel_Button(Clone)#4");
        Assert.Equal(100.5f, Controls.fuel);
        Assert.Equal(1000 - 30 - 178, PlayerPrefs.GetInt("Money"));
        Assert.False(Get<Button>("fuel_Button(Clone)#4").interactable);

        Run("tap fuelExit_Button", "leave");
        Controls.fuel = 30;
        // With money 100 and fuel 30, only #2 is affordable, so #3 and #4 stay disabled even
        // though they would fit.
        PlayerPrefs.SetInt("Money", 100);
        Run("go GasStation", "wait 3.2");
        Assert.True(Get<Button>("fuel_Button(Clone)#2").interactable);
        Assert.False(Get<Button>("fuel_Button(Clone)#3").interactable || Get<Button>("fuel_Button(Clone)#4").interactable);
    }

    [Fact]
    public void Trip_MenuNeedsHandbrakeAndOpenDoorAndExitCloses()
    {
        // The travel panel stays off-screen at x 1280 until the bus is at the station with the
        // handbrake on and the door open. Closing it brings back panelDefault and stores no
        // IsTraveling key.
        Drive();
        Run("tap turn_Button", "go Station Norte", "wait 5");
        Assert.Null(Game.Find("door_Button"));
        Assert.Equal(1280, Get<SelectTravel>("travel_Panel").transform.localPosition.x);
        Run("tap brakeHand_Button", "wait 5");
        Assert.Null(Game.Find("brakeHand_Button"));
        Assert.Equal(1280, Get<SelectTravel>("travel_Panel").transform.localPosition.x);
        Run("tap door_Button", "wait 4.1");
        Assert.Equal("Norte p/ Lago", Text("destiny_Text#2"));
        Assert.Null(Game.Find("panelDefault"));
        Run("tap travelExit_Button");
        Assert.Equal(1280, Get<SelectTravel>("travel_Panel").transform.localPosition.x);
        Assert.NotNull(Game.Find("panelDefault"));
        Assert.False(PlayerPrefs.HasKey("IsTraveling"));

        Run("tap door_Button", "wait 0.1", "tap brakeHand_Button", "leave", "wait 0.1");
        Assert.NotNull(Game.Find("Station Norte"));
        // With IsTraveling set to Lago, leaving Station Norte removes both Norte and Central from
        // the scene.
        PlayerPrefs.SetString("IsTraveling", "Lago");
        Run("go Station Norte", "wait 0.1", "leave", "wait 0.1");
        Assert.Null(Game.Find("Station Norte"));
        Assert.Null(Game.Find("Station Central"));
    }

    [Fact]
    public void Save_EachBusKeepsItsOwnPlaceAndFuel()
    {
        // Bus 0 is saved at fuel 30 under 0_Fuel, while bus 2 starts at full fuel 100 at the
        // origin, so per-bus keys do not leak between buses.
        Drive();
        Controls.fuel = 30;
        UnityEngine.Object.FindObjectOfType<StartGame>().Save(1000, 0, null);
        BusBehaviour bus = Drive(2);
        Assert.Equal(100, Controls.fuel);
        Assert.Equal(Vector3.zero, bus.transform.position);
        Assert.Equal(30, PlayerPrefs.GetFloat("0_Fuel"));
    }

    [Fact]
    public void Settings_AntiAliasingIndexAndSampleCountMapBothWays()
    {
        // Indices 0 to 3 map to sample counts 0, 2, 4 and 8, read on loading scene 3 and written
        // back when the dropdown is set.
        int[] samples = { 0, 2, 4, 8 };
        Dealership();
        for (int i = 0; i < samples.Length; i++)
        {
            PlayerPrefs.SetInt("Anti_Aliasing", samples[i]);
            UnityEngine.SceneManagement.SceneManager.LoadScene(3);
            Run("wait 0.1");
            Assert.Equal(i, Get<Dropdown>("antiAliasing_Dropdown").value);
            Assert.Equal(samples[i], QualitySettings.antiAliasing);
        }
        Run("tap settings_Button");
        for (int i = 0; i < samples.Length; i++)
        {
            Run("set antiAliasing_Dropdown " + i);
            Assert.Equal(samples[i], PlayerPrefs.GetInt("Anti_Aliasing"));
        }
    }

    [Theory]
    [InlineData("gaming", 14)]
    [InlineData("dealership", 16)]
    [InlineData("settings", 29)]
    public void Resources_EachFileHoldsEveryLineItsReadersIndex(string name, int lines)
    {
        // Each file is split on '\n', so a trailing newline adds an empty line that fails both the
        // count and the blank check, and a CRLF file fails the '\r' check.
        foreach (string language in new[] { "english", "portuguese", "spanish" })
        {
            string[] labels = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + "_" + language + ".txt")).Split('\n');
            Assert.Equal(lines, labels.Length);
            Assert.All(labels, label => Assert.False(string.IsNullOrWhiteSpace(label) || label.EndsWith("\r")));
        }
    }
}
