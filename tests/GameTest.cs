using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh game at the Logo scene and plays it through the example's commands.</summary>
public abstract class GameTest
{
    protected Game game;

    protected GameTest() { Start("en_US.UTF-8"); }

    protected void Start(string lang)
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        game = new Game();
    }

    /// <summary>Runs the commands; returns what they and the stand-in printed.</summary>
    protected string Run(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { foreach (string line in lines) output.Write(game.Run(line)); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static T Get<T>(string name) { return Game.Find(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<Text>(name).text; }
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static string Money(int value) { return string.Format("{0:C2}", value); }
    protected static Controllers Controls { get { return UnityEngine.Object.FindObjectOfType<Controllers>(); } }

    /// <summary>From the logo through the loading screen to the dealership.</summary>
    protected void Dealership() { Run("wait 8"); }

    /// <summary>Through the loading screen to GamePlay, with bus number bus selected before.</summary>
    protected BusBehaviour Drive(int bus = 0, int money = 1000)
    {
        PlayerPrefs.SetInt("ItsNew", 1);
        PlayerPrefs.SetInt("Bus", bus);
        PlayerPrefs.SetInt("Money", money);
        if (Scene != "Logo") SceneManager.LoadScene(1);
        for (int i = 0; i < 100 && Scene != "GamePlay"; i++) Run("wait 0.1");
        Run("wait 0.1");
        return UnityEngine.Object.FindObjectOfType<BusBehaviour>();
    }
}
