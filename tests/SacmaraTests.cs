/*
 * Loads the shotgun at position 7 and checks shell loading, single and burst fire, the safety
 * lever, and when interstitials appear as shots add up at the breech. Options such as rafal, ammo,
 * mirror and slowmo are set through Igrac.Set before or after choosing the weapon. Shell counts
 * come from Control_Shotgun.brojmetkova.
 */
using UnityEngine;
using Xunit;

/// <summary>The shotgun, its shells and its safety lever (gizmoAngle).</summary>
public class SacmaraTests : Igra
{
    /// <summary>Breech open, two shells in, breech closed.</summary>
    static void Napuni()
    {
        Igrac.Tap("dugme");
        Igrac.Wait(0.2f);
        for (int i = 0; i < 2; i++)
        {
            // Each shell is tapped, then given a second to settle into its barrel.
            Igrac.Tap("Metak 17(Clone)");
            Igrac.Wait(1);
        }
        Igrac.Tap("dugme");
    }

    [Fact]
    public void ShotgunLoadsTwoShellsAndFiresOneBarrel()
    {
        Pokreni();
        Izaberi(7);
        Napuni();
        Assert.Equal(2, Control_Shotgun.brojmetkova);
        Assert.NotNull(Nadji("metak2"));
        Assert.False(Control_Shotgun.rep_open);
        // With the safety on, the trigger does nothing, and both shells stay loaded.
        Igrac.Tap("okidac");
        Assert.Equal(2, Control_Shotgun.brojmetkova);
        Igrac.Tap("kocnica");
        Igrac.Tap("okidac");
        Igrac.Wait(0.5f);
        Assert.Equal(1, Control_Shotgun.brojmetkova);
        Assert.Equal("1/2", Tekst("count"));
        // The fired barrel shows a spent shell (puknut1), and the second live shell is gone.
        Assert.NotNull(Nadji("puknut1"));
        Assert.Null(Nadji("metak2"));
    }

    [Fact]
    public void BurstFiresBothBarrelsAndTheAdComesAfterEightShotsAtTheBreech()
    {
        Pokreni();
        // With rafal set, one pull fires both barrels, so each pass empties the gun.
        Igrac.Set("_gameControl.rafal", "true");
        Izaberi(7);
        for (int i = 1; i <= 4; i++)
        {
            Napuni();
            if (i == 1) Igrac.Tap("kocnica");
            Igrac.Press("okidac");
            Igrac.Wait(0.3f);
            Igrac.Release();
            Assert.Equal(0, Control_Shotgun.brojmetkova);
            // Through eight shots the count stays at 1. Opening the breech afterwards brings it to
            // 2.
            Assert.Equal(1, Poziva("ShowInterstitial"));
        }
        Igrac.Tap("dugme");
        Igrac.Wait(0.2f);
        Assert.Equal(2, Poziva("ShowInterstitial"));
    }

    [Fact]
    public void WithInfiniteAmmoTheAdWaitsForFourteenShotsMirroredAndSlowed()
    {
        Pokreni();
        foreach (var option in new[] { "ammo", "mirror", "slowmo" }) Igrac.Set("_gameControl." + option, "true");
        Izaberi(7);
        // Mirroring flips the gun through a local x scale of -1.
        Assert.Equal(-1, Nadji("Telo").transform.localScale.x);
        Assert.Equal(0.25f, Time.timeScale);
        Igrac.Tap("kocnica");
        // With infinite ammo, 13 shots followed by opening the breech still leave the count at 1.
        // The 14th shot brings the next opening to 2.
        for (int i = 0; i < 13; i++) Igrac.Tap("okidac");
        Igrac.Tap("dugme");
        Igrac.Wait(1);
        Assert.Equal(1, Poziva("ShowInterstitial"));
        Igrac.Tap("dugme");
        Igrac.Tap("okidac");
        Igrac.Tap("dugme");
        Igrac.Wait(1);
        Assert.Equal(2, Poziva("ShowInterstitial"));
    }

    [Fact]
    public void SafetyLeverEngagesPastItsMarkAndReleasesBack()
    {
        Pokreni();
        Izaberi(7);
        // A 100 pixel drag does not reach the lever's mark. A further 200 pixels engages the
        // safety, and the lever rests at x = -6.
        Igrac.Drag("poluga", 100, 0);
        Assert.False(Control_Shotgun.kocnicaOn);
        Igrac.Drag("poluga", -200, 0);
        Assert.True(Control_Shotgun.kocnicaOn);
        Assert.Equal(-6, Nadji("poluga").transform.localPosition.x);
        Igrac.Drag("poluga", 200, 0);
        Assert.False(Control_Shotgun.kocnicaOn);
    }
}
