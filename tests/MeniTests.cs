/*
 * Drives the start screen and the weapon list through taps, drags and Escape, and checks the
 * camera, menu state, saved position and the ad calls recorded by the host. _gameControl.menuInt
 * tracks the screen: 0 is the main menu, 1 the weapon list and 2 a loaded weapon. Ad and analytics
 * calls are counted by name through Poziva, so the tests assert exact totals. Purchases go through
 * Billing.Store and remain after a restart.
 */
using UnityEngine;
using Xunit;

/// <summary>Start, the main menu, the weapon list, choosing, buying and going back.</summary>
public class MeniTests : Igra
{
    [Fact]
    public void StartBuildsTheMenuAndShowsTheBanner()
    {
        Pokreni();
        Igrac.Wait(0.3f);
        Assert.Equal("TheGame", Nadji("Menu(Clone)").transform.parent.name);
        Assert.Equal(5, Camera.main.orthographicSize);
        Assert.Equal(1, Poziva("ShowBanner"));
        // The engine's fixed step is expected at 0.02 seconds once the game has started.
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    /// <summary>
    /// Each row is a screen size with its expected camera size, field of view, gun scale and panel
    /// animation. 16:9 gives size 5, 16:10 gives size 6, and 4:3 gives size 7 with its own panel
    /// state.
    /// </summary>
    [Theory]
    [InlineData(1920, 1080, 5, 93f, 1f, "panelAnim")]
    [InlineData(1920, 1200, 6, 98f, 1.1f, "panelAnim")]
    [InlineData(1440, 1080, 7, 110f, 1f, "panelAnim43")]
    public void AspectSetsTheCameraAndTheGunsScale(int width, int height, float size, float fieldOfView, float scale, string panel)
    {
        Pokreni(width, height);
        Igrac.Wait(0.3f);
        Assert.Equal(size, Camera.main.orthographicSize);
        Assert.Equal(fieldOfView, Camera.main.fieldOfView);
        Izaberi(1);
        // Loading a weapon keeps the camera size chosen from the aspect ratio.
        Assert.Equal(size, Camera.main.orthographicSize);
        Assert.Equal(scale, Nadji("1(Clone)").transform.localScale.x);
        Assert.Equal(panel, Stanje("Canvas"));
    }

    [Fact]
    public void MenuButtonOpensTheWeaponList()
    {
        Pokreni();
        Igrac.Wait(0.5f);
        Igrac.Press("HandGunsButtOn");
        // While the button is held, its sprite switches to S1. The menu only changes on release.
        Assert.Equal("S1", Nadji("HandGunsButtOn").GetComponent<SpriteRenderer>().sprite.name);
        Igrac.Release();
        Assert.Equal(1, _gameControl.menuInt);
        Igrac.Wait(0.3f);
        Assert.NotNull(Nadji("MeniRotate(Clone)"));
        Assert.Null(Nadji("Menu(Clone)"));
    }

    [Fact]
    public void SwipeMovesThePositionAndShowsTheDescription()
    {
        Pokreni();
        Izaberi(2);
        Assert.Equal(2, swipeX.pozicija);
        Assert.Equal(2, PlayerPrefs.GetInt("pozOruzja"));
        Assert.Contains("Redni Broj:2(Clone)", izlaz.ToString());
    }

    [Fact]
    public void PositionWrapsAndShortOrVerticalGesturesDoNotMove()
    {
        Pokreni();
        Igrac.Wait(0.5f);
        Igrac.Tap("HandGunsButtOn");
        Igrac.Wait(1);
        // Position 1 shows row 1 of the descriptions, and position 11 shows row 0.
        Assert.Equal(detectSwipe.oruzja_opis[1, 1], Tekst("Descr"));
        Igrac.Drag("Swipe", -300, 0);
        // A left swipe from position 1 wraps around to position 11, and a right swipe brings it
        // back to 1.
        Assert.Equal(11, swipeX.pozicija);
        Assert.Equal(detectSwipe.oruzja_opis[0, 1], Tekst("Descr"));
        Igrac.Drag("Swipe", 300, 0);
        Assert.Equal(1, swipeX.pozicija);
        // A vertical drag neither moves the list nor chooses a weapon.
        Igrac.Drag("Swipe", 0, 300);
        Assert.Equal(1, swipeX.pozicija);
        Assert.Equal(1, _gameControl.menuInt);
        // A drag of 5 pixels is too short to count as a swipe and acts as a tap, so the weapon is
        // chosen and menuInt becomes 2.
        Igrac.Drag("Swipe", 5, 0);
        Assert.Equal(1, swipeX.pozicija);
        Assert.Equal(2, _gameControl.menuInt);
    }

    [Fact]
    public void ChoosingAFreeWeaponLoadsTheGunWithOneInterstitial()
    {
        Pokreni();
        Izaberi(1);
        Assert.Equal(2, _gameControl.menuInt);
        Assert.Equal("TheGame", Nadji("1(Clone)").transform.parent.name);
        Assert.Null(Nadji("MeniRotate(Clone)"));
        Assert.Equal(1, Poziva("HideBanner"));
        Assert.Equal(1, Poziva("callFlurry_single Redni Broj:1(Clone)"));
        Igrac.Key(KeyCode.Escape);
        Izaberi(1);
        // The interstitial appears only after the second choice, not the first.
        Assert.Equal(1, Poziva("ShowInterstitial"));
    }

    [Fact]
    public void LockedWeaponStartsThePurchaseAndUnpaidGoesBack()
    {
        Pokreni();
        ZatraziZakljucano();
        // An unpaid purchase leaves the player on the main menu, and the weapon list is closed
        // half a second later.
        Assert.Equal(0, _gameControl.menuInt);
        Assert.False(detectSwipe.kupljenaApp);
        Igrac.Wait(0.5f);
        Assert.Null(Nadji("MeniRotate(Clone)"));
        Assert.NotNull(Nadji("Menu(Clone)"));
        Assert.Null(Nadji("11(Clone)"));
    }

    [Fact]
    public void PaidPurchaseOpensTheLockedWeaponsAndOutlastsARestart()
    {
        Pokreni();
        Billing.Store.paid = true;
        ZatraziZakljucano();
        // With the store set to pay, the purchase succeeds at once and the locked weapon 11 can be
        // tapped again to load it.
        Assert.True(_buysetup.isbought);
        Assert.False(Nadji("11").GetComponent<menu_cyl>().isChecked);
        Igrac.Tap("Swipe");
        Igrac.Wait(1);
        Assert.NotNull(Nadji("11(Clone)"));

        Restart();
        // After a restart, weapon 10 loads without any interstitial, and leaving the gun shows no
        // new banner.
        Izaberi(10);
        Assert.NotNull(Nadji("10(Clone)"));
        Assert.Equal(0, Poziva("ShowInterstitial"));
        int banners = Poziva("ShowBanner");
        Igrac.Key(KeyCode.Escape);
        Igrac.Wait(0.5f);
        Assert.Equal(banners, Poziva("ShowBanner"));
    }

    [Fact]
    public void EscapeFromTheGunGoesToTheMenuWithAnInterstitialEveryFifthReturn()
    {
        Pokreni();
        for (int i = 1; i <= 5; i++)
        {
            Izaberi(1);
            Igrac.Key(KeyCode.Escape);
            Assert.Equal(0, _gameControl.menuInt);
            Igrac.Wait(0.5f);
            Assert.Null(Nadji("1(Clone)"));
            Assert.NotNull(Nadji("Menu(Clone)"));
            // On each of the first four returns the count is 1, and it rises to 2 only on the
            // fifth return.
            Assert.Equal(i < 5 ? 1 : 2, Poziva("ShowInterstitial"));
        }
    }

    [Fact]
    public void EscapeClosesPanelsAndSettingsFirstAndLeavesTheList()
    {
        Pokreni();
        Igrac.Wait(0.5f);
        Igrac.Tap("HandGunsButtOn");
        Igrac.Wait(1);
        var moreGames = Nadji("Canvas").transform.Find("moreGamesPanel").gameObject;
        moreGames.SetActive(true);
        // Escape closes an open panel first and keeps the weapon list open.
        Igrac.Key(KeyCode.Escape);
        Assert.False(moreGames.activeSelf);
        Assert.Equal(1, _gameControl.menuInt);
        Igrac.Key(KeyCode.Escape);
        Igrac.Wait(0.5f);
        Assert.Null(Nadji("MeniRotate(Clone)"));
        Assert.NotNull(Nadji("Menu(Clone)"));

        guicontrol.settingsBool = true;
        Igrac.Key(KeyCode.Escape);
        Assert.False(guicontrol.settingsBool);
        // With settings open, Escape only closes the settings and does not show the exit panel.
        Assert.Null(Nadji("panelExit"));

        // From the bare menu, Escape shows the exit panel and hides the menu shortly after. A
        // second Escape reverses both.
        Igrac.Key(KeyCode.Escape);
        Assert.NotNull(Nadji("panelExit"));
        Igrac.Wait(0.1f);
        Assert.Null(Nadji("Menu(Clone)"));
        Igrac.Key(KeyCode.Escape);
        Assert.Null(Nadji("panelExit"));
        Assert.NotNull(Nadji("Menu(Clone)"));

        Igrac.Send("TheGame", "ExitGame");
        Assert.True(Host.Quitting);
    }
}
