/*
 * xUnit tests of the Control_Flame on "Telo". Each starts the game with Pokreni, picks 8 with
 * Izaberi, drives Igrac through taps, presses, releases and waits, and then checks the field t,
 * the Green sprites, the "count" text and how many ShowInterstitial activity calls Poziva reports.
 */
using UnityEngine;
using Xunit;

/// <summary>The flamethrower.</summary>
public class BacacTests : Igra
{
    static Control_Flame Bacac => Nadji("Telo").GetComponent<Control_Flame>();

    static bool Zeleno(int i) => Nadji("Green" + i).GetComponent<SpriteRenderer>().enabled;

    /// <summary>
    /// One full cycle: tap sarzer, hold okidac for four seconds (after which the first test finds t
    /// at 0), release, and wait 1.5 seconds for the refill that the first test checks.
    /// </summary>
    static void Isprazni()
    {
        Igrac.Tap("sarzer");
        Igrac.Wait(1);
        Igrac.Press("okidac");
        Igrac.Wait(4);
        Igrac.Release();
        Igrac.Wait(1.5f);
    }

    [Fact]
    public void FlamethrowerBurnsFuelWhileHeldAndIsRefilledAtRelease()
    {
        Pokreni();
        Izaberi(8);
        Igrac.Tap("sarzer");
        Igrac.Wait(1);
        Assert.Equal("1/1", Tekst("count"));
        Igrac.Press("okidac");
        Igrac.Wait(1);
        // After one second held, t has dropped from 100 to somewhere between 60 and 80.
        Assert.InRange(Bacac.t, 60, 80);
        Assert.False(Zeleno(1));
        Assert.True(Zeleno(3));
        Assert.True(Nadji("Flame").GetComponent<ParticleSystem>().emitted > 20);
        Igrac.Wait(3);
        Igrac.Release();
        Assert.Equal(0, Bacac.t);
        Igrac.Tap("sarzer");
        Igrac.Wait(1.5f);
        Assert.Equal(100, Bacac.t);
        Assert.True(Zeleno(1) && Zeleno(5));
        Assert.Equal("0/1", Tekst("count"));
        Assert.Equal("sarzerIdle", Stanje("sarzer"));
        Assert.Equal(1, _gplay.ukupnometkova);
    }

    [Theory]
    [InlineData(false, 2)]
    [InlineData(true, 0)]
    public void AdComesAfter235TicksToAFreeCopyOnly(bool bought, int ads)
    {
        Pokreni();
        if (bought)
        {
            Billing.Store.paid = true;
            ZatraziZakljucano();
            Igrac.Key(KeyCode.Escape);
        }
        Izaberi(8);
        Isprazni();
        Isprazni();
        // With ads 2, two cycles give 2/2 = 1 interstitial and the third cycle a second one; in
        // the bought case both counts stay 0.
        Assert.Equal(ads / 2, Poziva("ShowInterstitial"));
        Isprazni();
        Assert.Equal(ads, Poziva("ShowInterstitial"));
    }

    [Fact]
    public void InfiniteFuelAndSlowMotion()
    {
        Pokreni();
        Izaberi(8);
        Igrac.Set("_gameControl.ammo", "true");
        Igrac.Set("_gameControl.slowmo", "true");
        Igrac.Tap("sarzer");
        Igrac.Wait(3);
        Igrac.Press("okidac");
        Igrac.Wait(2);
        // With ammo set, t stays at 99 to 100 after two seconds held instead of draining.
        Assert.InRange(Bacac.t, 99, 100);
        Assert.True(Zeleno(1));
        Assert.Equal(0.25f, Time.timeScale);
    }
}
