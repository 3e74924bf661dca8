using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, in a data folder of its own, and plays it as a player would.</summary>
public abstract class Igra : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter izlaz = new StringWriter();
    protected readonly string folder = Directory.CreateTempSubdirectory("igra").FullName;

    protected Igra() { Console.SetOut(izlaz); }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }

    protected void Pokreni(int width = 1920, int height = 1080)
    {
        Host.DataFolder = folder;
        Host.SetScreen(width, height);
        Restart();
    }

    protected static void Restart()
    {
        Host.Reset();
        Scena.Postavi();
    }

    /// <summary>From the main menu: the weapon list, swipes right to the position, and a tap on it.</summary>
    protected static void Izaberi(int pozicija)
    {
        Igrac.Wait(0.5f);
        Igrac.Tap("HandGunsButtOn");
        Igrac.Wait(1);
        for (int i = 0; i < 11 && swipeX.pozicija != pozicija; i++) Igrac.Drag("Swipe", 300, 0);
        Igrac.Tap("Swipe");
        Igrac.Wait(1);
    }

    /// <summary>From the main menu: the weapon list, one swipe left to the locked weapon 11, and a tap on it.</summary>
    protected static void ZatraziZakljucano()
    {
        Igrac.Wait(0.5f);
        Igrac.Tap("HandGunsButtOn");
        Igrac.Wait(1);
        Igrac.Drag("Swipe", -300, 0);
        Igrac.Tap("Swipe");
    }

    protected static GameObject Nadji(string name) => GameObject.Find(name);
    protected static string Tekst(string name) => Nadji(name).GetComponent<Text>().text;
    protected static string Stanje(string name) => Nadji(name).GetComponent<Animator>().state;
    protected static int Poziva(string call) => Host.ActivityCalls.Count(c => c == call);
}
