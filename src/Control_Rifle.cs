/*
 * Simulates a clickable rifle. Each left click casts a ray into the scene and, by the name of the
 * object hit, works the hammer, trigger, magazine button, plate or fire selector. A trigger pull
 * goes through Okidac, which checks the selector, chamber and ammo flags, then calls recoil once
 * or starts rafalControl to repeat it every rafalFloat seconds while the button is held. recoil
 * flips repetirOn on each call, so one shot takes two calls: the opening call fires and starts
 * pukniWait, which soon makes the closing call. Much of the state sits in static fields that other
 * scripts read or set each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Control_Rifle : MonoBehaviour
{

    public static bool shoot = false;
    private GameObject telo;
    private Animation teloA;
    /// <summary>
    /// Shots fired since the last ad request; dugmeS resets it once it reaches three magazines'
    /// worth.
    /// </summary>
    int bulletfired;
    private Vector3 screenPoint;
    private Vector3 offset;
    private float lockedYPosition;
    AudioSource LockAudio;
    AudioSource BtrigerAudio;
    AudioSource RepetirStopAudio;
    AudioSource Panel_up;
    AudioSource thisShoot, thisShoot2;
    public AudioClip pucanj;
    public AudioClip repBack, repFwd;
    public AudioClip hammer;
    public AudioClip clipIn, clipOut;
    public AudioClip prazan;
    public AudioClip shells, bullets;

    [SerializeField] private int swtichKocnica = 1;
    private Transform player;

    public bool rafal;
    public bool puska;
    public bool m16;
    public bool fmg9;

    public static bool repetir;
    public static bool empty;
    private bool btrigOn;
    public static bool firstRecoil;
    public static bool cauraOff;
    public static bool stuck;
    /// <summary>
    /// Rounds currently loaded, the chambered one included. Update copies it to count.brojMetkova
    /// every frame.
    /// </summary>
    public static int brojmetkova;
    public static int GuiNum;
    /// <summary>
    /// Magazine capacity. A magazine insert adds this many rounds, and the ad threshold in dugmeS
    /// is three times this value.
    /// </summary>
    public int BulletNum;

    public GameObject cauraObj;
    public GameObject dugme;
    public GameObject metakCev;
    public GameObject repetirObj;
    public GameObject backTrig;
    public GameObject okidac;
    public GameObject kocnica;
    public GameObject kundak;
    public GameObject sarzer;
    public GameObject repetirPlocica;

    /// <summary>
    /// Flips on every non-stuck call to recoil. Okidac refuses to fire while it is true, so a shot
    /// cannot start until the previous cycle has closed.
    /// </summary>
    public static bool repetirOn;
    public static bool okidacOn;
    public static bool dugmeOn;
    public bool okidacSlide;
    private bool rep;
    public bool rafalBool;
    public static bool rafalBo;
    private bool rafalAS;
    private bool plocica;

    /// <summary>
    /// While true, Okidac only plays the empty click. kocnicaMode sets it, and Start sets it from
    /// fmg9.
    /// </summary>
    public static bool kocnicaOn;


    Animator okidacA, repetirA, backtrigA, metakCevA;
    Animator shake;
    Animator kocnicaA;
    Animator sarzerA;
    Animator repetirPlocicaA;

    Transform ThisObj;

    GameObject CauraEff, MetakEff;
    /// <summary>
    /// Alternates shot sounds between thisShoot and thisShoot2, so a new shot does not cut off the
    /// one before it.
    /// </summary>
    bool one;
    
	/// <summary>
	/// Delay between automatic shots in rafalControl; recoil also plays the bolt animation at
	/// rafalFloat + 2, which is 2.125 by default.
	/// </summary>
	public float rafalFloat = 0.125f;
    /// <summary>
    /// Highest selector position before kocnicaMode wraps back to 1.
    /// </summary>
    public int lock_state_num;
    /// <summary>
    /// Caches the particle objects and the body animation by name. GameObject.Find only returns
    /// active objects, so these must exist and be active when the component is enabled, before
    /// Start.
    /// </summary>
    private void OnEnable()
    {
        CauraEff = GameObject.Find("Caure");
        MetakEff = GameObject.Find ("Meci");

        telo = GameObject.Find("Telo");
        teloA = telo.GetComponent<Animation>();
    }

    public void metakOn()
    {
        metakCev.GetComponent<SpriteRenderer>().enabled = true;
    }
    public void metakOff()
    {
        metakCev.GetComponent<SpriteRenderer>().enabled = false;
    }
    // Use this for initialization
    void Start()
    {
        one = false;
        bulletfired = 0;


        metakCev.GetComponent<SpriteRenderer>().enabled = false;
        cauraObj.GetComponent<SpriteRenderer>().enabled = false;
        dugme.GetComponent<SpriteRenderer>().color = Color.white;
        LockAudio = GameObject.Find("LockAudio").GetComponent<AudioSource>();
        BtrigerAudio = GameObject.Find("BtrigerAudio").GetComponent<AudioSource>();
        RepetirStopAudio = GameObject.Find("RepetirStopAudio").GetComponent<AudioSource>();

        // Falls back to a second name if the first isn't found. Its Animator becomes repetirA,
        // which recoil and every bolt coroutine use.
        GameObject repP = GameObject.Find("repetir");
        if(repP == null){
            repP = GameObject.Find("repetirP");
        }
        thisShoot = GetComponent<AudioSource>();
        thisShoot2 = GameObject.Find("triger").GetComponent<AudioSource>();


        brojmetkova = 0;


        repetirOn = false;
		
		// An fmg9 starts off the blocking state and in automatic mode, so a trigger pull starts
		// rafalControl at once. Other rifles start blocked and must be switched with the selector.
		if(!fmg9)
		{
			kocnicaOn = true;
		}
		if(fmg9)
		{
			kocnicaOn = false;
			rafalBo = true;
		}
        okidacOn = false;
        dugmeOn = true;
        plocica = false;

        // Starts true, so the trigger only clicks until a magazine is in and the bolt has been
        // cycled.
        firstRecoil = true;


        sarzerA = sarzer.GetComponent<Animator>();
        repetirA = repP.GetComponent<Animator>();
        okidacA = okidac.GetComponent<Animator>();
        backtrigA = backTrig.GetComponent<Animator>();
        shake = GetComponent<Animator>();
        kocnicaA = kocnica.GetComponent<Animator>();
        repetirPlocicaA = repetirPlocica.GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        count.brojMetkova = brojmetkova;
        count.brojMaxMetkova = BulletNum;
        // Runs every frame: slow motion sets timeScale to 0.25 and all shot and mechanism sources
        // to half pitch. Anything else resets both to 1.
        if (_gameControl.slowmo == true)
        {
            LockAudio.pitch = 0.5f;
            BtrigerAudio.pitch = 0.5f;
            RepetirStopAudio.pitch = 0.5f;
            thisShoot.pitch = 0.5f;
            thisShoot2.pitch = 0.5f;
            Time.timeScale = 0.25f;
        } else {
            Time.timeScale = 1f;
            LockAudio.pitch = 1f;
            BtrigerAudio.pitch = 1f;
            RepetirStopAudio.pitch = 1f;
            thisShoot.pitch = 1f;
            thisShoot2.pitch = 1f;
        }
        // With the infinite ammo setting and a magazine seated (dugmeOn false), the round count is
        // refilled to BulletNum every frame.
        if (_gameControl.ammo == true && dugmeOn == false) {
            brojmetkova = BulletNum;
        }
        GuiNum = BulletNum;


        if (brojmetkova == 0) {
            metakCev.GetComponent<SpriteRenderer>().enabled = false;


        }
        if (guicontrol.settingsBool == false) {
            // Hits are told apart only by GameObject name, so each part must have a unique name
            // that no other collider in the scene shares.
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject.name == backTrig.name)
                    {
                        thisShoot.PlayOneShot(hammer);
                        // Flips the hammer on each click and plays the matching animation.
                        btrigOn = !btrigOn;
                        if (!btrigOn)
                        {
                            backtrigA.Play("backtrigerStop");
                        }
                        else
                        {
                            backtrigA.Play("backtriger");
                        }
                    }
                    if (hit.collider.gameObject.name == okidac.name)
                    {
                        Okidac();
                    }
                    if (hit.collider.gameObject.name == dugme.name)
                    {
                        // dugmeOn starts true, so the first click on the button inserts a
                        // magazine, and the next one removes it.
                        StartCoroutine("dugmeS");
                        dugme.GetComponent<SpriteRenderer>().color = Color.gray;
                    }
                    if (hit.collider.gameObject.name == repetirPlocica.name)
                    {
                        repPlocica();
                    }
                    if (hit.collider.gameObject.name == kocnica.name)
                    {
                        kocnicaMode();
                    }
                }
            }
        }
        // Releasing the button anywhere ends automatic fire, because rafalControl loops only while
        // rafalBool is true. If repetirReflection set rep, the bolt is also let forward by a
        // closing recoil call.
        if(Input.GetMouseButtonUp(0))
        {
            dugme.GetComponent<SpriteRenderer>().color = Color.white;
            okidacA.Play("okidacstop");
            rafalBool = false;
            if(rep == true)
            {
                recoil();
                rep=false;
                thisShoot.PlayOneShot(repFwd);
				shakeRotate.rotateFloat = 0.15f;
				shakeRotate.rotate = 0f;
                metakCev.GetComponent<SpriteRenderer>().enabled = false;

            } else 
            {
                rep=false;
            }
        }
    }
    /// <summary>
    /// Flips the plate between its up and down animations.
    /// </summary>
    public void repPlocica(){
        if(plocica == false){
            repetirPlocicaA.Play("plocica_gore");
            plocica = true;
        }else if (plocica == true){
            repetirPlocicaA.Play("plocica_dole");
            plocica = false;
        } 
    }
    /// <summary>
    /// Shows the chambered round only when the bolt has been cycled, the gun isn't stuck and rounds
    /// remain.
    /// </summary>
    public void repetirDown()
    {
        if (!firstRecoil && !stuck && brojmetkova > 0)
        {


            metakCev.GetComponent<SpriteRenderer>().enabled = true;

        }
    }
    public void metak_gore()
    {
        repetirA.Play("metak_gore");
    }
    /// <summary>
    /// Bolt pulled back by hand. With a round chambered, metakWait throws it out and takes one off
    /// the count. Setting repetirOn true and okidacOn false means the closing recoil on mouse
    /// release won't fire a shot, and it clears firstRecoil.
    /// </summary>
    public void repetirReflection()
    {
        if (!firstRecoil && !stuck && brojmetkova > 0)
        {
            StartCoroutine("metakWait");
            metakCev.GetComponent<SpriteRenderer>().enabled = false;
            thisShoot.PlayOneShot(repBack);
        }
        else
        {
            thisShoot.PlayOneShot(repBack);
        }

        repetirOn = true;
        firstRecoil = false;
        okidacOn = false;

        rep = true;

        // Sets the shake values and cocks the hammer through btriger with its sound.
        shakeRotate.rotateFloat = 0.3f;
		shakeRotate.rotate = 0f;
        btrigOn=true;
        btriger();

    }



    /// <summary>
    /// Trigger pull. Any running automatic loop is stopped first, so each pull starts from a clean
    /// state. A shot needs the bolt closed, the blocking flag off, rounds left, no stuck state and
    /// a cycled bolt; otherwise only the empty click plays.
    /// </summary>
    public void Okidac()
    {
		shake.speed = 1f;
        StopCoroutine("rafalControl");
        
        okidacOn = true;
        // Drops the hammer when the gun is not blocked.
        if (!kocnicaOn)
        {
            btrigOn = false;

            btriger();
        }


        // A stuck gun plays the trigger animation at a tenth of its speed.
        if (stuck)
        {

            okidacA.speed = 0.1f;

        }
        else
        {

            okidacA.speed = 1;

        }
        if (okidacSlide == true)
        {
            okidacA.Play("okidacSlide");
        } else  {
            okidacA.Play("okidac");
        }
        if (!repetirOn && !kocnicaOn && brojmetkova > 0 && !stuck)
        {
            if (!stuck)
            {
                if (!firstRecoil)
                {
                    // In single mode the global rafal setting can still make one pull fire
                    // repeatedly. Otherwise a pull fires exactly one recoil cycle.
                    if (rafalBo == false)
                    {
                        if (_gameControl.rafal == true)
                        {
                            rafalBool = true;
                            StartCoroutine("rafalControl");

                        }
                        else
                        {


                            recoil();
                        }
                    }
                    else
                    {


                        rafalBool = true;
                        StartCoroutine("rafalControl");

                    }
                }
                else
                {
					thisShoot.PlayOneShot(prazan);
				}
            }
        }
        else
        {
			thisShoot.PlayOneShot(prazan);
		}
    }

    /// <summary>
    /// Each call emits one particle: a shell here and a round in BulletsAnim.
    /// </summary>
    private void ShellsAnim()
    {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
    }
    void BulletsAnim()
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }
    /// <summary>
    /// Moves the bolt one half-cycle. Opening with the trigger held and a cycled bolt fires: it
    /// takes a round, counts the shot, alternates sounds, plays the muzzle effect and starts
    /// pukniWait to close. Opening without the trigger ejects a live round through metakWait
    /// instead. Closing cocks the hammer if the trigger is held, and otherwise clears firstRecoil.
    /// </summary>
    void recoil()
    {
        if (!stuck)
        {
            repetirA.speed = rafalFloat + 2;
            repetirOn = !repetirOn;
            if (!repetirOn)
            {
                repetirA.Play("repetir");

                if (okidacOn)
                {
                    backtrigA.Play("backtriger");
                }
                else
                {
                    firstRecoil = false;
                }
            }
            else
            {
                repetirA.Play("start");
                repetirA.Play("repetir");
                cauraObj.GetComponent<SpriteRenderer>().enabled = true;

                if (brojmetkova > 0)
                {
                    if (okidacOn && !firstRecoil)
                    {

                        if (okidacOn)
                        {
                            // The shake speed is scaled by the slow-motion factor: 2.5 × 0.25 =
                            // 0.625.
                            if (_gameControl.slowmo == false)
                            {
                                teloA["shake"].normalizedTime = 0f;
                                teloA["shake"].speed = 2.5f;
                                teloA.Play("shake");
                                brojmetkova--;
                            }
                            else
                            {
                                teloA["shake"].normalizedTime = 0f;
                                teloA["shake"].speed = 0.625f;
                                teloA.Play("shake");
                                brojmetkova--;
                            }

                            _gplay.ukupnometkova++;
                            if (one == false)
                            {
                                thisShoot.PlayOneShot(pucanj);
                                one = true;
                                
                            }
                            else
                            {
                                thisShoot2.Play();
                                one = false;
                            }
                            transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().enableEmission = true;
                            transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
                            StartCoroutine("pukniWait");
                          
                            StartCoroutine("ShellsSnd");
                            bulletfired++;
                            // This check runs after the decrement, so it plays when one round is
                            // left after this shot.
                            if (brojmetkova == 1)
                            {
                                repetirA.Play("repetir");
                            }
                            if (!rafal)
                            {
                                shake.speed = 1;
                            }

                        }
                    }
                    else
                            if (!firstRecoil)
                    {
                        StartCoroutine("metakWait");
                    }
                }
            }
        } else {
            // A stuck gun doesn't toggle repetirOn; stuckWait clears the stuck flag and retries
            // recoil.
            StartCoroutine("stuckWait");
        }
    }
	/// <summary>
	/// Plays the falling-shell sound 0.85 s after the shot.
	/// </summary>
	IEnumerator ShellsSnd(){
		yield return new WaitForSeconds(0.85f);
		thisShoot.PlayOneShot(shells);
	}
    /// <summary>
    /// Clears the stuck flag first, so the recoil call after 0.1 s takes the normal branch.
    /// </summary>
    IEnumerator stuckWait()
    {

        repetirA.speed = 0.5f;
        repetirA.Play("repetir");
        stuck = false;
        cauraObj.GetComponent<SpriteRenderer>().enabled = false;

        yield return new WaitForSeconds(0.1f);
        recoil();
    }
    /// <summary>
    /// Follows each fired shot. After a very short wait, it closes the bolt with a second recoil if
    /// rounds remain. On the last round it marks the gun as needing a cycle, which makes later
    /// pulls click empty. After 0.01 s it throws the shell, hides the shell and chambered-round
    /// sprites, and runs the flash and vibrate options.
    /// </summary>
    IEnumerator pukniWait()
    {
        StopCoroutine("shakeWait");

        backtrigA.Play("backtrigerStop");

        yield return new WaitForSeconds(0.0000001f);

        if (brojmetkova != 0)
        {
            if (!stuck)
            {
                recoil();
            }
            else
            {

                cauraObj.GetComponent<SpriteRenderer>().enabled = false;
                repetirA.speed = 0.5f;
                // If the gun became stuck, the bolt stays open and plays the stuck animation
                // slowly instead of closing.
                repetirA.Play("stuckRep");

            }
        }
        else
        {
            // Only when puska is set does the last shot still close the bolt.
            if (puska)
            {
                recoil();

            }
            firstRecoil = true;
            okidacOn = false;
        }

        yield return new WaitForSeconds(0.01f);

        ShellsAnim();

        cauraObj.GetComponent<SpriteRenderer>().enabled = false;
        metakCev.GetComponent<SpriteRenderer>().enabled = false;
        Options();
    }
    /// <summary>
    /// Shows the shell sprite; nothing follows the 1.1 s wait.
    /// </summary>
    IEnumerator shakeWait()
    {
        cauraObj.GetComponent<SpriteRenderer>().enabled = true;

        yield return new WaitForSeconds(1.1f);

    }
    /// <summary>
    /// Plays the hammer state that matches btrigOn; only cocking adds the hammer sound.
    /// </summary>
    void btriger()
    {
        if (btrigOn == false)
        {
            backtrigA.Play("backtrigerStop");
        }
        else
        {
            thisShoot.PlayOneShot(hammer);
            backtrigA.Play("backtriger");
        }
    }
    void dugmePre()
    {
        StartCoroutine("dugmeS");
    }
    /// <summary>
    /// Flips dugmeOn: true takes the magazine out and false puts one in.
    /// </summary>
    IEnumerator dugmeS()
    {


        dugmeOn = !dugmeOn;





        if (dugmeOn == true)
        {

            // The two checks differ only in the ammo flag, so an ad is requested for every 3 ×
            // BulletNum shots in either mode unless a purchase flag is set, e.g. after 90 shots
            // with BulletNum 30.
            if (_gameControl.ammo == false && bulletfired >= BulletNum * 3 && detectSwipe.kupljenaApp == false)
            {
                if (_buysetup.isbought == false)
                {
                    GameObject.Find("Canvas").SendMessage("PozoviReklamu");
                    Debug.Log("reklama Pozvana");
                    bulletfired = 0;
                }
            }
			if (_gameControl.ammo == true && bulletfired >= BulletNum * 3 && detectSwipe.kupljenaApp == false)
            {
                if (_buysetup.isbought == false)
                {
                    GameObject.Find("Canvas").SendMessage("PozoviReklamu");
                    Debug.Log("reklama Pozvana");
                    bulletfired = 0;
                }
            }
			
			
            // Taking a magazine out keeps only the chambered round, so the count drops to 1 (or 0
            // with infinite ammo). With no cycled round, the gun is emptied and marked as needing
            // a cycle.
            if (brojmetkova > 0 && repetirOn == false && firstRecoil == false)
            {
				if(_gameControl.ammo == false)
				{
					brojmetkova = 1;
				}
				else
				{
					brojmetkova = 0;
				}
                firstRecoil = false;
            }
            else
            {
                firstRecoil = true;
                brojmetkova = 0;
                metakCev.GetComponent<SpriteRenderer>().enabled = false;
            }
            sarzerA.Play("sarzer");
            cauraObj.GetComponent<SpriteRenderer>().enabled = false;
            thisShoot.PlayOneShot(clipOut);
            yield return new WaitForSeconds(0.01f);
        }
        if (dugmeOn == false)
        {
                // Inserting into an empty gun keeps firstRecoil true, so the bolt must be cycled
                // before firing. With a round chambered, the gun is ready; for example, 1 + 30
                // gives 31.
                if (brojmetkova == 0)
                {

                    firstRecoil = true;

                }
                else
                {

                    firstRecoil = false;

                }
                cauraObj.GetComponent<SpriteRenderer>().enabled = false;
                thisShoot.PlayOneShot(clipIn);
                brojmetkova = brojmetkova + BulletNum;
                sarzerA.Play("sarzerStop");
          


            // Briefly sets a stronger shake, then settles it, to give the insert a jolt.
            yield return new WaitForSeconds(0.28f);
			
            shakeRotate.rotateFloat = 0.25f;
            shakeRotate.rotate = 2;
            yield return new WaitForSeconds(0.06f);

            shakeRotate.rotateFloat = 0.14f;
            shakeRotate.rotate = 0;
        }
    }
    /// <summary>
    /// Calls recoil (opening only, since pukniWait closes) as long as the trigger is held, rounds
    /// remain and the gun is cycled. With the default 0.125 the wait is 0.125 s, or 0.5 s in slow
    /// motion.
    /// </summary>
    IEnumerator rafalControl()
    {
        while (rafalBool == true && brojmetkova > 0 && firstRecoil == false)
        {

            if ((_gameControl.slowmo == false) && brojmetkova != 0)
            {
                okidacOn = true;
                recoil();

                yield return new WaitForSeconds(rafalFloat);
            }
            if ((_gameControl.slowmo == true) && brojmetkova != 0  )
            {
                okidacOn = true;
                recoil();

                yield return new WaitForSeconds(rafalFloat / 0.25f);
            }

        }
    }
    /// <summary>
    /// On a device, not in the editor, it calls the Flash and Vibrate methods of the current
    /// Android activity, each when its setting is on.
    /// </summary>
    public void Options()
    {


        if (_gameControl.flash == true)
        {
            Debug.Log("Blic");
            if (Application.isEditor == false)
            {
                using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var actObject = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        actObject.Call("Flash", string.Empty);
                    }
                }
            }
        }

        if (_gameControl.vibrate == true)
        {
            if (Application.isEditor == false)
            {
                using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var actObject = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        actObject.Call("Vibrate", string.Empty);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Steps the selector from 1 up to lock_state_num and back to 1. For example, with 3 the order
    /// is 1, 2, 3, 1. A value outside 1–4 matches no case and changes nothing.
    /// </summary>
    void kocnicaMode()
    {
        

        if (swtichKocnica != lock_state_num)
        {
            swtichKocnica++;
        }
        else
        {
            swtichKocnica = 1;
        }
        switch (swtichKocnica)
        {
            // Position 1 blocks firing and leaves automatic mode.
            case 1:
             
                rafalBool = false;
                rafalBo = false;
                kocnicaA.Play("auto_locked");
                kocnicaOn = true;
                if (m16)
                {
                    GameObject.Find("Plocica_dole").GetComponent<SpriteRenderer>().enabled = false;
                    GameObject.Find("Plocica_gore").GetComponent<SpriteRenderer>().enabled = true;
                }
                break;
            case 2:
                // Without rafal this position turns the safety off for single shots.
                if (rafal == true)
                {
                    kocnicaA.Play("locked_auto");
                    rafalBool = true;
                    rafalBo = true;
                    kocnicaOn = false;
                    if (m16)
                    {
                        GameObject.Find("Plocica_dole").GetComponent<SpriteRenderer>().enabled = true;
                        GameObject.Find("Plocica_gore").GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                else
                {
                    rafalBool = false;
                    rafalBo = false;
                    kocnicaA.Play("semi_auto");
                    kocnicaOn = false;
                }
                break;
            // Without rafal, position 3 blocks again and resets the counter to 1, so the next
            // click goes to position 2 instead of 1.
            case 3:
                if(rafal == true)
                {
                    kocnicaA.Play("auto_semi");
                    rafalBool = false;
                    rafalBo = false;
                    kocnicaOn = false;
                   }
                else
                {
                    rafalBool = false;
                    rafalBo = false;
                    kocnicaA.Play("auto_semi");
                    kocnicaOn = true;
                    swtichKocnica = 1;
                }
                break;
            case 4:
                        kocnicaA.Play("semi_auto");
                        rafalBool = true;
                        rafalBo = true;
                        kocnicaOn = false;
                        // Set to 0 so the next step lands on 1 (for lock_state_num values other
                        // than 0).
                        swtichKocnica = 0;
                break;
        }
            
    }

    /// <summary>
    /// Ejects one live round: it emits the particle, decrements the count and hides the chambered
    /// sprite for 0.1 s. The sprite returns if rounds remain and the gun is cycled. An m16 ejects
    /// only while unblocked. The round sound plays 0.6 s later in every case.
    /// </summary>
    IEnumerator metakWait()
    {
        
        if (!m16)
        {
            BulletsAnim();
            brojmetkova--;
            metakOff();
            yield return new WaitForSeconds(0.1f);

            if (brojmetkova > 0)
            {
                if (!firstRecoil)
                {
                    metakOn();
                }
                else
                {
                    metakOff();
                }
            }
            else
            {

                metakOff();

            }
        }else if(kocnicaOn == false){
            BulletsAnim();
            brojmetkova--;
            metakOff();
            yield return new WaitForSeconds(0.1f);

            if (brojmetkova > 0)
            {
                if (!firstRecoil)
                {
                    metakOn();
                }
                else
                {
                    metakOff();
                }
            }
        }

        yield return new WaitForSeconds(0.6f);
        thisShoot.PlayOneShot(bullets);


    }

    /// <summary>
    /// Starts the full manual bolt cycle in recoilWait.
    /// </summary>
    void recoilBut(){
        StartCoroutine("recoilWait");
    }


    /// <summary>
    /// If the bolt is closed, okidacOn is cleared so the opening recoil ejects a round instead of
    /// firing. After 0.1 s the final recoil closes it again. If it is already open, only the
    /// closing call runs.
    /// </summary>
    IEnumerator recoilWait(){
        if(repetirOn == false){
            cauraObj.GetComponent<SpriteRenderer>().enabled = false;
            thisShoot.PlayOneShot(repBack);

            okidacOn = false;
            recoil();
            yield return new WaitForSeconds(0.1f);
        }

        recoil();
        thisShoot.PlayOneShot(repFwd);
    }
    /// <summary>
    /// Runs the same trigger logic as a click on the trigger object.
    /// </summary>
    void OkidacGui(){
        Okidac();

    }
    /// <summary>
    /// Repeats the mouse-release handling, without the button color, shake or chambered-sprite
    /// changes.
    /// </summary>
    void okidacStopGui(){
            okidacA.Play("okidacstop");
            rafalBool = false;
            if(rep == true)
            {
                recoil();
                rep=false;
                thisShoot.PlayOneShot(repFwd);

            } else 
            {
                rep=false;
            }
    }
}
