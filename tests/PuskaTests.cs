/*
 * Loads the rifle at position 6 and checks its magazine, slide, safety and selector, round
 * counter, ejected casings, ad timing and recoil tilt. Napuni inserts a magazine and pulls the
 * slide. Round counts are read from the static Control_Rifle.brojmetkova, and engine effects are
 * read from particle counts, animator states and calls recorded by the host.
 */
using UnityEngine;
using Xunit;

/// <summary>The rifle, its slide (gizmo) and the recoil tilt.</summary>
public class PuskaTests : Igra
{
    /// <summary>
    /// Tapping dugme inserts the magazine, and the slide pull chambers a round.
    /// </summary>
    static void Napuni()
    {
        Igrac.Tap("dugme");
        Igrac.Drag("repetir", -300, 0);
    }

    [Fact]
    public void RifleFiresABurstAndShowsTheRoundsLeft()
    {
        Pokreni();
        Izaberi(6);
        Napuni();
        Igrac.Tap("kocnica");
        Igrac.Press("okidac");
        Igrac.Wait(1);
        Igrac.Release();
        Igrac.Wait(0.1f);
        int left = Control_Rifle.brojmetkova;
        // One second of holding fires some rounds but not a full 30, and at least one remains.
        Assert.InRange(left, 1, 28);
        Assert.Equal(left + "/30", Tekst("count"));
        // Each fired round ejects exactly one casing, so casings plus rounds left always add up to
        // 30.
        Assert.Equal(30 - left, Nadji("Caure").GetComponent<ParticleSystem>().emitted);
    }

    [Fact]
    public void SafetyAndSelectorGateTheTrigger()
    {
        Pokreni();
        Izaberi(6);
        Napuni();
        // With the safety still on, the trigger fires nothing.
        Igrac.Tap("okidac");
        Assert.Equal(30, Control_Rifle.brojmetkova);
        Igrac.Tap("kocnica");
        Igrac.Tap("kocnica");
        Igrac.Press("okidac");
        Igrac.Wait(0.5f);
        Igrac.Release();
        // After two safety taps the rifle fires one round per pull, even when the trigger is held
        // for half a second.
        Assert.Equal(29, Control_Rifle.brojmetkova);
        Igrac.Tap("kocnica");
        // A third tap leaves the selector at auto_locked, where the trigger fires nothing.
        Assert.Equal("auto_locked", Stanje("kocnica"));
        Igrac.Tap("okidac");
        Igrac.Wait(0.5f);
        Assert.Equal(29, Control_Rifle.brojmetkova);
        Igrac.Tap("backTrig");
        string hammer = Stanje("backTrig");
        Igrac.Tap("backTrig");
        Assert.NotEqual(hammer, Stanje("backTrig"));
        // With rafal off, the safety only toggles between on and off.
        Nadji("Telo").GetComponent<Control_Rifle>().rafal = false;
        Igrac.Tap("kocnica");
        Assert.False(Control_Rifle.kocnicaOn);
        Igrac.Tap("kocnica");
        Assert.True(Control_Rifle.kocnicaOn);
    }

    [Fact]
    public void MagazineReleaseKeepsOnlyAChamberedRoundAndAJamIsCleared()
    {
        Pokreni();
        Izaberi(6);
        Igrac.Tap("dugme");
        Igrac.Tap("dugme");
        // Two taps on dugme with no round chambered insert and drop a magazine, leaving 0.
        Assert.Equal(0, Control_Rifle.brojmetkova);
        Napuni();
        Igrac.Tap("dugme");
        // Dropping a loaded magazine keeps only the chambered round. Inserting a new one gives 30
        // + 1 = 31.
        Assert.Equal(1, Control_Rifle.brojmetkova);
        Igrac.Tap("dugme");
        Assert.Equal(31, Control_Rifle.brojmetkova);
        // A slide pull clears a jam set by hand.
        Igrac.Set("Control_Rifle.stuck", "true");
        Igrac.Drag("repetir", -300, 0);
        Igrac.Wait(0.3f);
        Assert.False(Control_Rifle.stuck);
    }

    [Fact]
    public void AdIsAskedAtMagazineReleaseAfterThreeMagazines()
    {
        Pokreni();
        Izaberi(6);
        for (int i = 1; i <= 3; i++)
        {
            Napuni();
            // The selector state carries over between magazines, so the safety is tapped only on
            // the first pass.
            if (i == 1) Igrac.Tap("kocnica");
            Igrac.Press("okidac");
            // 4.5 seconds of holding empties all 30 rounds.
            Igrac.Wait(4.5f);
            Igrac.Release();
            Assert.Equal(0, Control_Rifle.brojmetkova);
            Igrac.Tap("dugme");
            // The count stays at 1 through the first two releases and reaches 2 when the third
            // empty magazine drops.
            Assert.Equal(i < 3 ? 1 : 2, Poziva("ShowInterstitial"));
        }
    }

    [Fact]
    public void InfiniteAmmoSlowMotionFlashAndVibration()
    {
        Pokreni();
        Izaberi(6);
        foreach (var option in new[] { "ammo", "slowmo", "flash", "vibrate" }) Igrac.Set("_gameControl." + option, "true");
        Napuni();
        Igrac.Tap("kocnica");
        Igrac.Press("okidac");
        Igrac.Wait(2);
        Igrac.Release();
        // With infinite ammo the count stays at 30. Slow motion sets time to a quarter speed, and
        // every flash comes with one vibration.
        Assert.Equal(30, Control_Rifle.brojmetkova);
        Assert.Equal(0.25f, Time.timeScale);
        Assert.InRange(Poziva("Flash"), 1, 10);
        Assert.Equal(Poziva("Flash"), Poziva("Vibrate"));
    }

    [Fact]
    public void SlideStaysInItsLimitsCyclesOncePerPullAndReturnsOnRelease()
    {
        Pokreni();
        Izaberi(6);
        var repetir = Nadji("repetir");
        Igrac.Drag("repetir", 300, 0);
        // Dragging the slide forward stops at its limit of 2.
        Assert.Equal(2, repetir.transform.localPosition.x);
        Igrac.Set("guicontrol.settingsBool", "true");
        // While settings are open, the slide ignores drags.
        Igrac.Drag("repetir", -300, 0);
        Assert.Equal(2, repetir.transform.localPosition.x);
        Igrac.Set("guicontrol.settingsBool", "false");
        Igrac.Set("Control.repetirOn", "true");
        Igrac.Wait(0.1f);
        // Setting repetirOn pulls the slide back to 1 within 0.1 seconds.
        Assert.Equal(1, repetir.transform.localPosition.x);
        Igrac.Set("Control.repetirOn", "false");
        // Before the first load the slide has no animator state.
        Assert.Null(Stanje("repetir"));
        Napuni();
        Assert.Equal(1, repetir.transform.localPosition.x);
        Assert.Equal("repetir", Stanje("repetir"));
        Assert.True(repetir.GetComponent<Animator>().enabled);
        Igrac.Drag("repetir", -300, 0);
        // A pull with a round already chambered ejects one live round, so 30 drops to 29 and one
        // round is emitted.
        Assert.Equal(29, Control_Rifle.brojmetkova);
        Assert.Equal(1, Nadji("Meci").GetComponent<ParticleSystem>().emitted);
        Igrac.Set("Control.stuck", "true");
        Igrac.Press("repetir");
        // Pressing the slide sets repetirOn even while the rifle is jammed.
        Assert.True(Control_Rifle.repetirOn);
    }

    [Fact]
    public void RecoilTiltsTheGunAndTheFlameFollowsFireHold()
    {
        Pokreni();
        Izaberi(6);
        var telo = Nadji("Telo").transform;
        Igrac.Press("repetir");
        Igrac.Wait(0.3f);
        // Holding the slide tilts the gun. The z part of its rotation quaternion stays between
        // 0.006 and 0.0088.
        Assert.InRange(telo.rotation.z, 0.006f, 0.0088f);
        Igrac.Set("_gameControl.mirror", "true");
        Igrac.Wait(0.5f);
        // Mirroring flips the sign of the tilt.
        Assert.InRange(telo.rotation.z, -0.0088f, -0.006f);
        Igrac.Release();
        Igrac.Key(KeyCode.Escape);
        Izaberi(8);
        var flame = Nadji("Flame").transform;
        Assert.Equal("FireHold", flame.parent.name);
        // On weapon 8 the flame hangs under FireHold at x = 6, checked to three decimals.
        Assert.Equal(6, flame.position.x, 3);
    }
}
