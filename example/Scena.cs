// The scene and the prefabs that the engine would load: the objects that the scripts find by name
// or through their fields, and nothing more. Art, sound and animation are blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scena
{
    static GameObject Napravi(string name, GameObject parent, float x = 0, float y = 0)
    {
        // A null parent leaves the object at the scene root.
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // Set after parenting, so x and y are relative to the parent. z is always 0.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A part that is seen: a blank sprite, with a collider where it can be tapped.</summary>
    static GameObject Deo(string name, GameObject parent, float x, float y, bool tap = true, bool anim = true)
    {
        // Every part gets a SpriteRenderer. tap adds the BoxCollider that Igrac.Centre and taps
        // need, and anim adds an Animator.
        var go = Napravi(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        if (tap) go.AddComponent<BoxCollider>();
        if (anim) go.AddComponent<Animator>();
        return go;
    }

    static GameObject Prefab(string name)
    {
        var root = new GameObject(name);
        // Host.Prefab marks the root as a prefab and files it under its name as a Resources path.
        // Anything made under it afterwards belongs to that prefab.
        Host.Prefab(name, root);
        return root;
    }

    static void Zvuk(params string[] names)
    {
        // Each sound is its own root object, found by name.
        foreach (var n in names) Napravi(n, null).AddComponent<AudioSource>();
    }

    public static void Postavi()
    {
        Prefabs();
        var cam = Napravi("Main Camera", null);
        // With the stub camera's orthographicSize 5 on a 1920x1080 screen, the view spans about
        // ±8.9 by ±5 world units around the origin. The banners at y ±4.5 fall inside it.
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        // Mirror starts disabled on the camera.
        cam.AddComponent<Mirror>().enabled = false;
        cam.AddComponent<cameraAspectPersp>();

        Zvuk("ClipAudio", "menuMusic", "Click", "LockAudio", "BtrigerAudio", "RepetirStopAudio", "RepetirStartAudio", "TrigerAudio", "OutSlide", "triger");
        foreach (var n in new[] { "Caure", "Meci", "Smoke" }) Napravi(n, null).AddComponent<ParticleSystem>();
        Napravi("GameObject", null);

        var canvas = Napravi("Canvas", null);
        canvas.AddComponent<guicontrol>();
        canvas.AddComponent<Animator>();
        // Neither panel is tappable or animated. Both start inactive, and _gameControl gets them
        // through its fields below.
        var panelExit = Deo("panelExit", canvas, 0, 0, false, false);
        var moreGamesPanel = Deo("moreGamesPanel", canvas, 0, 0, false, false);
        panelExit.SetActive(false);
        moreGamesPanel.SetActive(false);
        // At (7,4), top right. count rewrites this Text every frame as rounds/capacity, for
        // example "30/30".
        var rounds = Napravi("count", canvas, 7, 4);
        rounds.AddComponent<Text>();
        rounds.AddComponent<count>();
        var login = Napravi("btn_GPlogin", canvas, -7, 4);
        login.AddComponent<Image>();
        // The sign-in button's label is a child Text named GPlogin.
        Napravi("GPlogin", login).AddComponent<Text>();
        Deo("SndOnOff", canvas, 7, -4, false, false);

        // The name must stay "TheGame", because _buysetup finds this object by that name to send
        // its purchase answers.
        var game = Napravi("TheGame", null).AddComponent<_gameControl>();
        game.panelExit = panelExit;
        game.moreGamesPanel = moreGamesPanel;
        Napravi("_Univerzalni_IAP", null).AddComponent<_buysetup>();
        Napravi("GPlay", null).AddComponent<_gplay>();

        var banner = Napravi("Banner", null);
        var b = banner.AddComponent<_banner>();
        // One banner sits at the top edge and one at the bottom, neither tappable.
        b.banners = new[] { Deo("banner1", banner, 0, 4.5f, false, false), Deo("banner2", banner, 0, -4.5f, false, false) };
        b.UrlMat = new Material { name = "banner" };
        // With BANNER_URL unset, the URL is empty.
        b.URL_LOCATION = Environment.GetEnvironmentVariable("BANNER_URL") ?? "";
        b.PACKAGE_NAME = "com.example.game";
        b.SIZE = "big";
        b.MARKET_NAME = "android";
        b.SlideShowPause = 5;
    }

    static void Prefabs()
    {
        var dugme = Deo("HandGunsButtOn", Prefab("Menu"), 0, 0, true, false);
        // 4 by 2 world units, about 432 by 216 pixels on the example's screen.
        dugme.GetComponent<BoxCollider>().size = new Vector3(4, 2, 1);
        var meni = dugme.AddComponent<_startMenu>();
        // The button is its own weapons object, and its sprite starts as S0.
        meni.weapons = dugme;
        meni.S0 = new Sprite { name = "S0" };
        meni.S1 = new Sprite { name = "S1" };
        dugme.GetComponent<SpriteRenderer>().sprite = meni.S0;

        // guicontrol.back destroys this list by the name "MeniRotate(Clone)", the name of its
        // instance in the scene.
        var lista = Prefab("MeniRotate");
        var swipe = Napravi("Swipe", lista);
        // At 40 by 20 units, this collider covers the whole view, so a press anywhere on the list
        // can reach it.
        swipe.AddComponent<BoxCollider>().size = new Vector3(40, 20, 1);
        swipe.AddComponent<AudioSource>();
        swipe.AddComponent<detectSwipe>();
        Napravi("Descr", lista, 0, -3).AddComponent<Text>();
        for (int i = 1; i <= 11; i++)
            Napravi("" + i, lista).AddComponent<menu_cyl>().isChecked = i >= 10;
        // Weapons 6, 7 and 8 are built below; these others are empty roots.
        foreach (var n in new[] { "1", "2", "3", "4", "5", "9", "10", "11" }) Prefab(n);

        Puska();
        Sacmara();
        Bacac();
    }

    static GameObject Telo(GameObject root)
    {
        // Every gun built through Telo gets this effect beside its body. The body has sound, an
        // Animator and an Animation.
        Napravi("eff_pucaj", root).AddComponent<ParticleSystem>();
        var telo = Napravi("Telo", root);
        telo.AddComponent<AudioSource>();
        telo.AddComponent<Animator>();
        telo.AddComponent<Animation>();
        return telo;
    }

    /// <summary>"6", the rifle.</summary>
    static void Puska()
    {
        var telo = Telo(Prefab("6"));
        telo.AddComponent<shakeRotate>();
        var p = telo.AddComponent<Control_Rifle>();
        // 30 rounds, with rafal set and lock_state_num 3.
        p.BulletNum = 30;
        p.rafal = true;
        p.lock_state_num = 3;
        // Positions are relative to the body. Parts default to tappable and animated unless the
        // call says otherwise.
        p.okidac = Deo("okidac", telo, 1.5f, -1.5f);
        p.dugme = Deo("dugme", telo, -1.5f, -1.5f);
        p.sarzer = Deo("sarzer", telo, -1.5f, -3, false);
        p.backTrig = Deo("backTrig", telo, 4, -1);
        p.kocnica = Deo("kocnica", telo, 3, -2.5f);
        p.repetirPlocica = Deo("plocica", telo, -3, 1.5f);
        p.metakCev = Deo("metakCev", telo, 0, 1.5f, false, false);
        p.cauraObj = Deo("caura", telo, 0, 2.7f, false, false);
        p.kundak = Deo("kundak", telo, -6, 0, false, false);
        p.repetirObj = Deo("repetir", telo, 2, 0);
        var g = p.repetirObj.AddComponent<gizmo>();
        g.XlockMin = 2;
        g.XlockMax = 1;
    }

    /// <summary>"7", the shotgun.</summary>
    static void Sacmara()
    {
        // A tappable shell prefab. destroythis waits 0.5 s after a tap, adds one to
        // Control_Shotgun.brojmetkova and destroys the shell.
        var metak = Deo("Metak 17", Prefab("Metak 17"), 0, 0);
        metak.AddComponent<destroythis>();
        var telo = Telo(Prefab("7"));
        var s = telo.AddComponent<Control_Shotgun>();
        // Two rounds. metakload is the shell prefab above.
        s.BulletNum = 2;
        s.metakload = metak;
        s.okidac = Deo("okidac", telo, 1.5f, -1.5f);
        s.dugme = Deo("dugme", telo, -1.5f, -1.5f);
        s.repetirObj = Deo("repetir", telo, 2, 1);
        s.backTrig = Deo("backTrig", telo, 4, -1);
        s.kocnica = Deo("kocnica", telo, 3, -2.5f);
        s.kocnica.AddComponent<AudioSource>();
        s.sarzer = Deo("sarzer", telo, -3, 1.5f, false);
        s.metakCev = Deo("metakCev", telo, 0, 1.5f, false, false);
        s.cauraObj = Deo("caura", telo, 0, 2.7f, false, false);
        s.bullet1 = Deo("metak1", telo, -2, 3, false, false);
        s.bullet2 = Deo("metak2", telo, -1, 3, false, false);
        s.puknut1 = Deo("puknut1", telo, -2, 4, false, false);
        s.puknut2 = Deo("puknut2", telo, -1, 4, false, false);
        // The loaded and spent markers for both rounds start hidden.
        foreach (var o in new[] { s.bullet1, s.bullet2, s.puknut1, s.puknut2 }) o.SetActive(false);
        var poluga = Deo("poluga", telo, -5, -3.5f).AddComponent<gizmoAngle>();
        poluga.XlockMin = -5;
        poluga.XlockMax = -6;
        // y equals the lever's own local y.
        poluga.y = -3.5f;
    }

    /// <summary>"8", the flamethrower.</summary>
    static void Bacac()
    {
        var root = Prefab("8");
        Napravi("eff_spark", root).AddComponent<ParticleSystem>();
        // Built by hand rather than through Telo: the body has an AudioSource but no Animator or
        // Animation.
        var telo = Napravi("Telo", root);
        telo.AddComponent<AudioSource>();
        var f = telo.AddComponent<Control_Flame>();
        f.okidac = Deo("okidac", telo, 1.5f, -1.5f);
        f.sarzer = Deo("sarzer", telo, -1.5f, -1.5f);
        // Five indicators at x -3.4, -2.8, -2.2, -1.6 and -1.0, all at y 2.
        for (int i = 1; i <= 5; i++) Deo("Green" + i, telo, -4 + i * 0.6f, 2, false, false);
        Napravi("FireHold", telo, 6, 0.5f);
        foreach (var n in new[] { "Flame", "Flame1", "Flame2", "Flame3" })
        {
            // The flames hang off the root, not the body. The body sits at the root's origin, so
            // they share FireHold's spot at (6,0.5).
            var flame = Napravi(n, root, 6, 0.5f);
            flame.AddComponent<ParticleSystem>();
            flame.AddComponent<pozicija>();
        }
    }
}
