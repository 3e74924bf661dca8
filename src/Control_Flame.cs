/*
 * Runs a fuel-limited weapon that is controlled by mouse clicks raycast against the okidac and
 * sarzer objects. Clicking sarzer plays its raise animation and sets sarzer_gore, and okidac
 * clicks need that flag before flameOn emits particles and drains the fuel value t from 100 while
 * the button is held. Update mirrors t onto five gauge sprites and handles the release. At 3 or
 * less, release starts SarzerOn, which lowers sarzer and refills t and the gauge after a second.
 * The coroutines share anim_run to stop loads and drops from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Control_Flame : MonoBehaviour
{
    /// <summary>
    /// Gauge segments, hidden in turn as t falls to 80, 60, 40, 20 and 0; SarzerOn shows all of
    /// them again.
    /// </summary>
    GameObject Green1, Green2, Green3, Green4, Green5;
    public GameObject okidac, sarzer;
    bool okidacOn, sarzer_gore, anim_run;
    GameObject FlameEff, FlameEff1, FlameEff2, FlameEff3;
    Animator okidacA, sarzerA;
    AudioSource TrigerAudio, ClipAudio;
    public AudioClip empty, drop;

    /// <summary>
    /// Remaining fuel, 100 when full; it is public, so other code can read or set it.
    /// </summary>
    public int t;
    /// <summary>
    /// Copied to count.brojMetkova every frame: 1 from loading until the next refill, 0 afterwards.
    /// </summary>
    int canister;
    /// <summary>
    /// Counts flame ticks across refills; SarzerOn resets it once it reaches 235.
    /// </summary>
    int brojac;

    /// <summary>
    /// The lookups run on every enable, so the named scene objects must exist by the time the
    /// component is enabled.
    /// </summary>
    void OnEnable()
    {
        TrigerAudio = GetComponent<AudioSource>();
        ClipAudio = GameObject.Find("ClipAudio").GetComponent<AudioSource>();
        FlameEff = GameObject.Find("Flame");
        FlameEff1 = GameObject.Find("Flame1");
        FlameEff2 = GameObject.Find("Flame2");
        FlameEff3 = GameObject.Find("Flame3");
        okidacA = okidac.GetComponent<Animator>();
        sarzerA = sarzer.GetComponent<Animator>();
        Green1 = GameObject.Find("Green1");
        Green2 = GameObject.Find("Green2");
        Green3 = GameObject.Find("Green3");
        Green4 = GameObject.Find("Green4");
        Green5 = GameObject.Find("Green5");
    }

    void Start()
    {
        anim_run = false;
        sarzer_gore = false;
        t = 100;
        canister = 0;
    }

    void Okidac()
    {
        // The spark plays on every pull, even with nothing loaded, when only the empty clip
        // sounds.
        transform.parent.Find("eff_spark").GetComponent<ParticleSystem>().Play();
        if (sarzer_gore)
        {
            StartCoroutine("flameOn");
            TrigerAudio.Play();
            springdump.bodyMove = true;
        }
        else
        {
            TrigerAudio.PlayOneShot(empty);
        }
    }

    /// <summary>
    /// Each 0.02 s tick takes one from t. The click has already taken one, so a full canister gives
    /// at most 99 ticks, about 2 s at normal time scale. WaitForSeconds uses scaled time, so at
    /// timeScale 0.25 the same fuel lasts about 8 s.
    /// </summary>
    IEnumerator flameOn()
    {
        while (okidacOn && t > 0)
        {
            t--;
            brojac++;
            Options();
            FlameEff.GetComponent<ParticleSystem>().Emit(1);
            FlameEff1.GetComponent<ParticleSystem>().Emit(1);
            yield return new WaitForSeconds(0.02f);
        }

        // After release, up to five trailing bursts alternate on FlameEff2 and FlameEff3, and they
        // stop early if t reaches 0.
        int i = 5;

        while (i > 0 && t > 0)
        {
            i--;
            FlameEff2.GetComponent<ParticleSystem>().Emit(1);
            yield return new WaitForSeconds(0.05f);
            FlameEff3.GetComponent<ParticleSystem>().Emit(1);
        }
    }

    void Update()
    {
        count.brojMetkova = canister;
        // A maximum of 1 means the display counts a single canister.
        count.brojMaxMetkova = 1;

        // Besides halving the pitch, timeScale 0.25 makes every WaitForSeconds in this class take
        // four times as long in real time.
        if (_gameControl.slowmo)
        {
            TrigerAudio.pitch = 0.5f;
            ClipAudio.pitch = 0.5f;
            Time.timeScale = 0.25f;
        }
        else
        {
            TrigerAudio.pitch = 1f;
            ClipAudio.pitch = 1f;
            Time.timeScale = 1f;
        }


        // Resetting t each frame, before the gauge checks, keeps every segment visible.
        if (_gameControl.ammo)
        {
            //infinity ammo
            t = 100;
        }

        // These checks only hide sprites. At t = 50, Green1 and Green2 are hidden and the rest
        // stay on until SarzerOn restores them.
        if (t <= 80) { Green1.GetComponent<SpriteRenderer>().enabled = false; }
        if (t <= 60) { Green2.GetComponent<SpriteRenderer>().enabled = false; }
        if (t <= 40) { Green3.GetComponent<SpriteRenderer>().enabled = false;}
        if (t <= 20) { Green4.GetComponent<SpriteRenderer>().enabled = false;}
        if (t == 0) { Green5.GetComponent<SpriteRenderer>().enabled = false;}
        if (t< 0) { t = 0;  }

        // Restarts the trigger sound if it stops while firing continues with fuel left.
        if (okidacOn && sarzer_gore && t>0 && !TrigerAudio.isPlaying)
        {
             TrigerAudio.Play();  
        }



        if (!guicontrol.settingsBool)
        {

            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject.name == okidac.name)
                    {
                        okidacA.Play("okidac");
                        okidacOn = true;
                        Okidac();
                        // The click itself costs one unit of t, on top of what flameOn drains, and
                        // it starts the shake.
                        if (sarzer_gore)
                        {
                            t--;
                            shakeRotate.rotateFloat = 0.1f;
                            shakeRotate.rotate = 3;
                        }

                    }

                    // anim_run blocks a second load while the canister animation plays, and a
                    // loaded canister is not loaded again.
                    if (hit.collider.gameObject.name == sarzer.name && !anim_run && !sarzer_gore)
                    {
                        // waitSound clears anim_run after 0.43 + 0.1 s, which allows a drop from
                        // then on.
                        sarzerA.speed = 0.55f;
                        sarzerA.Play("sarzerGore");
                        canister = 1;
                        StartCoroutine("waitSound");

                        sarzer_gore = true;
                        anim_run = true;
                    }

                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                // flameOn checks okidacOn on each tick, so clearing it ends the flame loop.
                okidacOn = false;
                okidacA.Play("okidacstop");
                shakeRotate.rotateFloat = 0.1f;
                shakeRotate.rotate = 0f;
                springdump.bodyMove = false;
                // Releasing the trigger with 3 or less left empties the gauge and drops the
                // canister for a refill, once while the drop runs.
                if ((t <= 3 || t < 0) && !anim_run)
                {
                    // SarzerOn clears anim_run at about 1.1 s, after its two waits. waitSound2
                    // clears it again at 1.2 s.
                    t = 0;
                    Green5.GetComponent<SpriteRenderer>().enabled = false;
                    StartCoroutine("SarzerOn");
                    StartCoroutine("waitSound2");
                    anim_run = true;
                }
            }
        }
    }

    void OnMousewDown()
    {
    }

    /// <summary>
    /// Runs once per flame tick. Outside the editor, each set flag calls Flash or Vibrate on the
    /// current Android activity.
    /// </summary>
    public void Options()
    {
        if (_gameControl.flash)
        {
            Debug.Log("Blic");
            if (!Application.isEditor)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("Flash", string.Empty);
                }
            }
        }

        if (_gameControl.vibrate)
        {
            if (!Application.isEditor)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("Vibrate", string.Empty);
                }
            }
        }
    }


    void OnMouseUp()
    {
        springdump.bodyMove = false;
        Debug.Log("             prikazi nesto = "+brojac);
    }

    IEnumerator waitSound()
    {
        yield return new WaitForSeconds(0.43f);
        shakeRotate.rotateFloat = 0.08f;
        shakeRotate.rotate = -1.2f;
        yield return new WaitForSeconds(0.1f);
        shakeRotate.rotateFloat = 0.08f;
        shakeRotate.rotate = 0f;
        ClipAudio.Play();
        anim_run = false;
    }

    IEnumerator waitSound2()
    {
        yield return new WaitForSeconds(1.2f);
        ClipAudio.PlayOneShot(drop);
        anim_run = false;
    }

    /// <summary>
    /// Counts the used canister in _gplay.ukupnometkova before the refill.
    /// </summary>
    IEnumerator SarzerOn()
    {
        yield return new WaitForSeconds(0.1f);
        sarzerA.speed = 0.33f;
        sarzerA.Play("sarzerDole");
        sarzer_gore = false;
        anim_run = true;
        _gplay.ukupnometkova += 1;
        yield return new WaitForSeconds(1f);
        sarzerA.Play("sarzerIdle");
        anim_run = false;
        t = 100;
        canister = 0;
        Green1.GetComponent<SpriteRenderer>().enabled = true;
        Green2.GetComponent<SpriteRenderer>().enabled = true;
        Green3.GetComponent<SpriteRenderer>().enabled = true;
        Green4.GetComponent<SpriteRenderer>().enabled = true;
        Green5.GetComponent<SpriteRenderer>().enabled = true;

        // At 235 or more ticks, sends PozoviReklamu to the Canvas object and zeroes brojac; below
        // that, the count carries into the next canister. Without the ammo flag, a canister yields
        // at most 99 ticks, so at least three drops pass before the message.
        if (brojac >= 235)
        {
            yield return new WaitForSeconds(0.1f);
            GameObject.Find("Canvas").SendMessage("PozoviReklamu");
            Debug.Log("reklama Pozvana");
            brojac = 0;
            Debug.Log("brojac = " + brojac);
        }
    }
}
