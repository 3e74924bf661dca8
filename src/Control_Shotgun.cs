/*
 * Runs a two-round shotgun on screen: Update copies the round count into static fields and sprite
 * toggles, sets slow-motion pitch and time scale, and sends mouse clicks, matched by collider
 * name, to the backTrig, okidac, kocnica, dugme, repetirObj and metakload parts. A shot goes from
 * Okidac to recoil, or to rafalControl, which calls recoil again and again; recoil starts
 * pukniWait, which hides spent shells and may call recoil again. Much state is static, so other
 * scripts can read it and it outlives any one instance; Start resets it. Start must run before
 * Update, because Update uses the audio sources and animators that Start assigns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Control_Shotgun : MonoBehaviour
{
	GameObject CauraEff;
	GameObject MetakEff;
	/// <summary>
	/// Shots since the gun was last empty; Update shows puknut1 at 1 and puknut2 at 2, and sets it
	/// back to 0 when brojmetkova reaches 0.
	/// </summary>
	public static int bulletfired = 0;
	/// <summary>
	/// Shots since Start, or since dugmeS last sent PozoviReklamu; dugmeS compares it against 8 or
	/// 14.
	/// </summary>
	public static int firedCount = 0;
	Vector3 screenPoint;
	Vector3 offset;
	float lockedYPosition;
	AudioSource TrigerAudio, LockAudio, BtrigerAudio, ClipAudio, RepetirStartAudio, RepetirStopAudio, OutSlide;
	AudioSource thisShoot;
	public AudioClip pucanj, otvori, zatvori, prazan, shells;
	Transform player;
	public bool rafal;
	public static bool mirotrig;
	public static bool shoot;
	public static bool repetir;
	public static bool empty;
	bool btrigOn = false;
	public static bool firstRecoil = false;
	public static bool cauraOff = false;
	/// <summary>
	/// Kocnica mode counter; kocnicaMode moves it 1 to 2 to 3 and back to 1.
	/// </summary>
	int swtichKocnica = 1;
	public float rafalFloat = 0.1f;
	public static bool stuck;
	/// <summary>
	/// Rounds loaded: recoil takes one away per shot, and Update sets it to BulletNum while
	/// _gameControl.ammo is on.
	/// </summary>
	public static int brojmetkova;
	public static int GuiNum;
	public int BulletNum;
	public GameObject cauraObj, dugme, metakCev, repetirObj, backTrig, okidac, kocnica, sarzer, metakload;
	/// <summary>
	/// Statics keep their values between scenes, so Start assigns these again.
	/// </summary>
	public static bool repetirOn=false, kocnicaOn=true, okidacOn=false, dugmeOn=true, pun=false;
	public bool okidacSlide;
	/// <summary>
	/// rafalBo is set true only in kocnica mode 3 when rafal is on; it makes Okidac fire a burst
	/// even while _gameControl.rafal is off.
	/// </summary>
	bool rep=false, rafalBool=false, rafalBo = false;
	public static bool rep_open=false;
	Animator okidacA, repetirA, backtrigA, metakCevA, shake, kocnicaA, sarzerA, dugmeA, metakloadA;
	Transform ThisObj;
	GameObject SmokeEff;
	public GameObject bullet1, bullet2, puknut1, puknut2;
	GameObject Telo;
	bool nijeKupljena;
	Camera mainCam;

	void OnEnable() 
	{
		CauraEff = GameObject.Find ("Caure");
		MetakEff = GameObject.Find ("Meci");
		SmokeEff = GameObject.Find ("Smoke");
		// Update overwrites this time scale on every frame, based on _gameControl.slowmo.
		Time.timeScale = 0.25f;

	}

	void Start()
	{
		// nijeKupljena stays false unless a stored "kupiti" value above zero exists.
		if(PlayerPrefs.HasKey("kupiti"))
		{
			if(PlayerPrefs.GetInt("kupiti") > 0)
			{
				nijeKupljena = true;
			}
		}
		// Spawns the first loadable shell under "Telo"; SearchBullet and metakloading find the
		// shell by the name "Metak 17(Clone)".
		GameObject go =Instantiate(metakload, new Vector3(0,-2.88f,0), Quaternion.identity) as GameObject;	
		go.transform.parent = GameObject.Find ("Telo").transform;
		go.transform.localScale = new Vector3 (1f, 1f, 1f);
		bulletfired = 0;
		firedCount = 0;
		metakCev.GetComponent<SpriteRenderer>().enabled = false;
		cauraObj.GetComponent<SpriteRenderer>().enabled = false;
		mirotrig = true;
		ThisObj =this.transform;
		TrigerAudio = GameObject.Find ("TrigerAudio").GetComponent<AudioSource>();
		LockAudio = GameObject.Find ("LockAudio").GetComponent<AudioSource>();
		BtrigerAudio = GameObject.Find ("BtrigerAudio").GetComponent<AudioSource>();
		ClipAudio = GameObject.Find ("ClipAudio").GetComponent<AudioSource>();
		RepetirStartAudio = GameObject.Find ("RepetirStartAudio").GetComponent<AudioSource>();
		RepetirStopAudio = GameObject.Find ("RepetirStopAudio").GetComponent<AudioSource>();
		OutSlide = GameObject.Find ("OutSlide").GetComponent<AudioSource>();
		thisShoot = this.GetComponent<AudioSource>();
		brojmetkova = 0;
		repetirOn = false;
		kocnicaOn = true; 
		okidacOn = false;  
		dugmeOn = true;
		rep_open = false;
		sarzerA = sarzer.GetComponent<Animator>();
		repetirA = repetirObj.GetComponent<Animator>();
		okidacA = okidac.GetComponent<Animator>();
		backtrigA = backTrig.GetComponent<Animator>();
		shake = this.GetComponent<Animator>();
		kocnicaA = kocnica.GetComponent<Animator>();
		dugmeA = dugme.GetComponent<Animator>();
		metakloadA = metakload.GetComponent<Animator>();
	}

	public void metakcevEnable()
	{
		metakCev.GetComponent<SpriteRenderer>().enabled = true;
	}
	public void metakcevDis()
	{
		metakCev.GetComponent<SpriteRenderer>().enabled = false;
	}

	void Update()
	{
		// Passes the current and maximum round counts to count for display.
		count.brojMetkova = brojmetkova;
		count.brojMaxMetkova = BulletNum;
		// Reaching 1 or 2 rounds turns on bullet1 or bullet2, and pun is true only at 2. pukniWait
		// turns them off again after shots.
		if(brojmetkova == 0)
		{			
			metakcevDis();
			pun = false;
			bulletfired = 0;
		}
		if(brojmetkova == 1)
		{
			bullet1.SetActive (true);
			pun = false;
		}
		if(brojmetkova == 2)
		{
			bullet2.SetActive (true);
			pun = true;
		}

		if(bulletfired == 1)
		{
			puknut1.SetActive (true);
		}
		if(bulletfired == 2)
		{
			puknut2.SetActive (true);
			metakcevDis();
		}
		// Starts a fresh SearchBullet coroutine on every frame; each one checks 0.3 s later.
		StartCoroutine (SearchBullet());
		#region slowmo
		// Slow motion halves the pitch of the listed sources and sets time scale to 0.25;
		// otherwise both go back to 1.
		if(_gameControl.slowmo==true)
		{
			TrigerAudio.pitch = 0.5f;
			LockAudio.pitch = 0.5f;
			BtrigerAudio.pitch = 0.5f;
			ClipAudio.pitch = 0.5f;
			RepetirStartAudio.pitch = 0.5f;
			RepetirStopAudio.pitch = 0.5f;
			thisShoot.pitch = 0.5f;
			Time.timeScale = 0.25f;
		}
		else
		{
			TrigerAudio.pitch = 1;
			LockAudio.pitch = 1;
			BtrigerAudio.pitch = 1;
			ClipAudio.pitch = 1;
			RepetirStartAudio.pitch = 1;
			RepetirStopAudio.pitch = 1;
			thisShoot.pitch = 1;
			Time.timeScale = 1;
		}
		#endregion
		#region mirror
		// Start sets mirotrig, and MirorObj clears it, so the mirror setting is applied once until
		// mirotrig is set again.
		if(mirotrig == true)
		{
			MirorObj();			
		}
		#endregion

		#region ammo
		if(_gameControl.ammo == true)
		{
			brojmetkova = BulletNum;
		}
		#endregion
		GuiNum = BulletNum;
		// Clicks do nothing while guicontrol.settingsBool is true. The raycast needs 3D colliders,
		// and it matches parts by object name.
		if(guicontrol.settingsBool == false)
		{
			if (Input.GetMouseButtonDown (0)) 
			{
					Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					if (Physics.Raycast(myRay, out hit)) 
					{
						if (hit.collider.gameObject.name == backTrig.name) 
						{
							BtrigerAudio.Play ();
							btrigOn = !btrigOn;
							
							if(btrigOn == false)
							{
								backtrigA.Play("backtrigerStop");
							}
							if(btrigOn == true)
							{
								backtrigA.Play("backtriger");
							}
						} 
						if (hit.collider.gameObject.name == okidac.name) 
						{				
							Okidac();
						}
						if (hit.collider.gameObject.name == kocnica.name) 
						{
							kocnicaMode();
						}
						if (hit.collider.gameObject.name == dugme.name) 
						{
							StartCoroutine("dugmeS");
						}
						if (hit.collider.gameObject.name == repetirObj.name) 
						{
								StartCoroutine("repetirOtvZat");
						}
						if (hit.collider.gameObject.name == metakload.name) 
						{
							Debug.Log ("5");
							StartCoroutine("metakloading");
						}
					}
			}	
		}
		// Releasing the button stops the trigger animation, and clearing rafalBool ends a running
		// rafalControl loop.
		if(Input.GetMouseButtonUp(0))
		{
			okidacA.Play("okidacstop");
			rafalBool = false;
			if(rep == true)
			{				
				
					recoil();
					RepetirStopAudio.Play();
					shakeRotate.rotateFloat = 0.4f;
					shakeRotate.rotate = 0;				
			}
			else
			{
			}
		}
	}

	IEnumerator SearchBullet()
	{
		yield return new WaitForSeconds (0.3f);
		// Spawns a new loadable shell, under "GameObject", only when none exists and at most one
		// round is loaded.
		GameObject metak = GameObject.Find("Metak 17(Clone)");
		if(metak == null && brojmetkova <= 1)
		{
			GameObject go = Instantiate(metakload, new Vector3(0,-2.88f,0), Quaternion.identity) as GameObject;	
			go.transform.parent = GameObject.Find ("GameObject").transform;
			go.transform.localScale = new Vector3 (1 , 1, 1);
		}
	}

	void metakloading()
	{
		GameObject go = GameObject.Find ("Metak 17(Clone)");
		Animator anim = go.GetComponent<Animator> ();
	anim.Play ("metakIn");		
		kocnicaOn = false;
	}

	public void repetirDown()
	{
	}
	public void repetirReflection()
	{
	}

    public void Okidac()
	{
		// Pulling stops any burst still running and arms okidacOn, which recoil needs before it
		// will fire.
		shake.speed = 1f;
		StopCoroutine ("rafalControl");
		okidacOn = true;
		
		// With kocnicaOn false, btrigOn is cleared and btriger plays the backtrigerStop animation.
		if (kocnicaOn == false)
		{
			btrigOn = false;
			btriger();
		}
		// While stuck is true, the trigger animation plays at a tenth of normal speed.
		if (stuck == false) 
		{
			okidacA.speed = 1;
		} 
		else 
		{
			okidacA.speed = 0.1f;

		}	
		if (okidacSlide == false) 
		{
			okidacA.Play ("okidac");
		} 
		else 
		{
			okidacA.Play ("okidacSlide");
		}
		// A shot needs kocnicaOn false, at least one round and rep_open false; otherwise only the
		// prazan click plays.
		if (kocnicaOn == false && brojmetkova >0 && rep_open == false)
		{
			// A burst runs when rafalBo (kocnica mode 3) or _gameControl.rafal is set; otherwise
			// one recoil fires.
			if(rafalBo == false)
			{
				if(_gameControl.rafal == true)
				{	
					rafalBool = true;
					StartCoroutine ("rafalControl");	
				}
				else
				{
					recoil();
				}
			}
			else
			{
				rafalBool = true;
				StartCoroutine ("rafalControl");	
			}
		}
		else
		{
			thisShoot.PlayOneShot(prazan);
		}	
	}

	void ShellsAnim()
	{
		CauraEff.GetComponent<ParticleSystem>().Emit (1);
	}

	void BulletsAnim()
	{
		MetakEff.GetComponent<ParticleSystem>().Emit (1);
	}
	void SmokeAnim()
	{
		SmokeEff.GetComponent<ParticleSystem>().Emit (20);
	}


	/// <summary>
	/// Toggles repetirOn and sets the repetir animator speed to rafalFloat+2 (2.1 by default). It
	/// fires only when okidacOn is set and clears it, so each arming gives one shot. Example: 2
	/// rounds with okidacOn true gives 1 round, bulletfired 1, and firedCount up by one.
	/// </summary>
	void recoil()
	{
		repetirA.speed = rafalFloat+2;
		repetirOn = !repetirOn;
		if(brojmetkova > 0)
		{
			if(okidacOn == true)
			{
				okidacOn = false;
				transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
				transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().enableEmission = true;
				Options ();
				thisShoot.PlayOneShot(pucanj);
				_gplay.ukupnometkova++;
				GameObject Telo = GameObject.Find ("Telo");
				Animation anim = Telo.GetComponent<Animation>();
				// Rewinding to 0 restarts the shake animation even if it is still playing.
				anim["shake"].normalizedTime = 0;
				anim["shake"].speed = 1f;
				anim.Play("shake");
                brojmetkova--;
				bulletfired ++;
				firedCount ++;
				StartCoroutine("pukniWait");
				StartCoroutine("shakeWait");
			}
			else
			{
				thisShoot.PlayOneShot(prazan);
			}
		}
		// After the last round is fired, the prazan click also plays in the same call.
		if(brojmetkova == 0)
		{
			thisShoot.PlayOneShot(prazan);
		}
	}
	IEnumerator stuckWait()
	{
		repetirA.speed = 0.5f;
		OutSlide.Play();
		stuck = false;
		cauraObj.GetComponent<SpriteRenderer>().enabled = false;
		yield return new WaitForSeconds (0.1f);
		recoil();
	}

	/// <summary>
	/// Waits 0.3 s, then emits smoke, stops shakeWait and hides the shell sprites: bullet2 when 1
	/// round is left, both when 0 are left.
	/// </summary>
	IEnumerator pukniWait()
	{
		yield return new WaitForSeconds(0.3f);
		SmokeAnim();
		StopCoroutine("shakeWait");
		backtrigA.Play ("backtrigerStop");
		thisShoot.Play ();
			if(brojmetkova == 1)
			{
				bullet2.SetActive(false);
			}
			if(brojmetkova == 0)
			{
				bullet1.SetActive(false);
				bullet2.SetActive(false);
			}
		// Waits rafalFloat/1.5 (about 0.067 s by default), then calls recoil if rounds remain.
		// okidacOn is already cleared by then, so unless a burst set it again, this call only
		// toggles repetirOn back and plays prazan.
		yield return new WaitForSeconds(rafalFloat/1.5f);
		if(brojmetkova != 0)
		{
			recoil ();
		}
		yield return new WaitForSeconds(1.3f);
		thisShoot.PlayOneShot(shells);
		RepetirStopAudio.Play();
		yield return new WaitForSeconds (0.0005f);
		if(brojmetkova > 0)
		{
			
		}

	}

	IEnumerator shakeWait()
	{
		yield return new WaitForSeconds(0.065f);

	}

	/// <summary>
	/// The sound plays only when turning on; turning off just plays the stop animation.
	/// </summary>
	void btriger()
	{
		if(btrigOn == false)
		{
			backtrigA.Play("backtrigerStop");
		}
		if(btrigOn == true)
		{
			BtrigerAudio.Play ();
			backtrigA.Play("backtriger");
		}
	}

	/// <summary>
	/// Acts only while dugmeOn is false and destroythis.animRun is false, and toggles rep_open
	/// between the start and repetir animations.
	/// </summary>
	public void repetirOtvZat()
	{
		if(dugmeOn == false && destroythis.animRun == false)
		{
			if(rep_open == false)
			{
				repetirA.Play("start");
				rep_open = true;
				thisShoot.PlayOneShot(otvori);
			}
			else if(rep_open == true)
			{
				repetirA.Play("repetir");
				rep_open = false;
				dugmeA.Play ("otvarac2");
				dugmeOn = true;
				thisShoot.PlayOneShot(zatvori);
				metakCev.GetComponent<SpriteRenderer>().enabled = false;
			}

		}
		else
		{
		}

	}

	/// <summary>
	/// While destroythis.animRun is true, only TrigerAudio plays. Otherwise each call flips the gun
	/// between open and closed.
	/// </summary>
	IEnumerator dugmeS()
	{
		if(destroythis.animRun == false)
		{
			if(rep_open == false)
			{
				Debug.Log ("firedCount = " + firedCount);
				// PozoviReklamu is sent at 8 shots when ammo is off, and at 14 when ammo or rafal
				// is on, but only if neither detectSwipe.kupljenaApp nor _buysetup.isbought is
				// set. Example: 9 shots with ammo off and rafal on meets the first check, so
				// firedCount is set to 0 before the second check runs.
				if(_gameControl.ammo == false)
				{
					if(firedCount >= 8)
					{
						if(detectSwipe.kupljenaApp == false)
						{						
							if(_buysetup.isbought == false)
							{
								yield return new WaitForSeconds(0.1f);
								GameObject.Find ("Canvas").SendMessage("PozoviReklamu");
								Debug.Log("reklama Pozvana");
								firedCount = 0;
							}
							else
							{
								Debug.Log("KUPLJENA");
							}
						}
						else
						{
							Debug.Log("KUPLJENA");
						}
					}
				}
				if(_gameControl.ammo == true || _gameControl.rafal == true)
				{
					if(firedCount >= 14)
					{
						if(detectSwipe.kupljenaApp == false)
						{						
							if(_buysetup.isbought == false)
							{
								yield return new WaitForSeconds(0.1f);
								GameObject.Find ("Canvas").SendMessage("PozoviReklamu");
								firedCount = 0;
							}
							else
							{
								Debug.Log("KUPLJENA");
							}
						}
						else
						{
							Debug.Log("KUPLJENA");
						}
					}
				}
				Debug.Log ("firedCount = " + firedCount);
				repetirA.Play("start");
				rep_open = true;
				dugmeA.Play ("otvarac1");
				dugmeOn = false;
				// With rounds loaded, metakCev appears 0.07 s after opening.
				if(brojmetkova > 0)
				{
					yield return new WaitForSeconds(0.07f);
					metakCev.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
			else if(rep_open == true)
			{
				repetirA.Play("repetir");
				rep_open = false;
				dugmeA.Play ("otvarac2");
				dugmeOn = true;				
				metakCev.GetComponent<SpriteRenderer>().enabled = false;
			}
			// dugmeOn true means the gun was just closed: the otvori sound plays and the button
			// turns grey. False means just opened: the zatvori sound plays and the button turns
			// white.
			if(dugmeOn)
			{
				cauraObj.GetComponent<SpriteRenderer>().enabled = false;
				thisShoot.PlayOneShot(otvori);
				dugme.GetComponent<SpriteRenderer> ().color = Color.gray;
				if(brojmetkova > 0 && repetirOn == false)
				{
				}
			}
			if(dugmeOn == false)
			{
				cauraObj.GetComponent<SpriteRenderer>().enabled = false;
				thisShoot.PlayOneShot(zatvori);
				dugme.GetComponent<SpriteRenderer> ().color = Color.white;
				yield return new WaitForSeconds(0.28f);
			}
		}
		else
		{
			TrigerAudio.Play ();
		}
	}

	/// <summary>
	/// Loops while rafalBool is set, rounds remain and firstRecoil is false, arming okidacOn before
	/// each recoil. The gap is rafalFloat, or rafalFloat/0.25 (0.4 s of scaled time by default) in
	/// slow motion.
	/// </summary>
	IEnumerator rafalControl()
	{
		while(rafalBool == true && brojmetkova > 0 && firstRecoil == false)
		{
			if(_gameControl.slowmo == false && brojmetkova != 0)
			{
				okidacOn = true;
				recoil ();	
				yield return new WaitForSeconds(rafalFloat);
			}
			if(_gameControl.slowmo == true && brojmetkova != 0)
			{
				okidacOn = true;
				recoil ();	
				yield return new WaitForSeconds(rafalFloat/0.25f);
			}
		}
	}

	/// <summary>
	/// Outside the editor, calls Flash and Vibrate on the current Android activity when those
	/// options are on.
	/// </summary>
	public void Options()
	{
		if (_gameControl.flash) 
		{
			Debug.Log ("Blic");
			if (!Application.isEditor) 
			{
				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call ("Flash", string.Empty);
					}
				}
			}
		}
		if (_gameControl.vibrate == true) 
		{
			if (!Application.isEditor) 
			{
				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call ("Vibrate", string.Empty);
					}
				}
			}
		}
	}

	/// <summary>
	/// Mode 3 stays only when rafal is true. Otherwise it acts like mode 1 and resets the counter,
	/// so with rafal off clicks go 2, then 1, then 2.
	/// </summary>
	void kocnicaMode()
	{
		LockAudio.Play ();	

		if (swtichKocnica == 3)
			swtichKocnica = 1;
		else 
			swtichKocnica++;

		switch (swtichKocnica)
		{
			case 3:
			{
				if (rafal == true)
				{
					kocnicaA.Play ("kocnicaRep");
					rafalBool = true;
					rafalBo = true;
					kocnicaOn = false;
				}
				else 
				{
					rafalBool = false;
					rafalBo = false;
					kocnicaA.Play ("kocnica");
					kocnicaOn = true;
					swtichKocnica = 1;
				}
			break;
			}
			case 2:
			{
					kocnicaA.Play ("kocnicaOff");
					kocnicaOn = false;
					rafalBo = false;
				break;
			}
			case 1:
			{
					rafalBool = false;
					rafalBo = false;
					kocnicaA.Play ("kocnica");
					kocnicaOn = true;
				break;
			}
		}
	}

	IEnumerator metakWait()
	{
		yield return new WaitForSeconds (0.1f);
		brojmetkova--;
		yield return new WaitForSeconds (0.02f);
		if(brojmetkova > 0)
		{
		}

	}

	void MirorObj()
	{
		mirotrig = false;
		if(_gameControl.mirror == true)
		{
			ThisObj.localScale = new Vector3(-1, 1, 1);
		}
		else
		{
			ThisObj.localScale = new Vector3(1, 1, 1);
		}
	}

	void recoilBut()
	{
		StartCoroutine ("recoilWait");
	}
	/// <summary>
	/// Fires once if repetirOn is false; the second recoil after 0.1 s finds okidacOn cleared, so
	/// it only toggles repetirOn and clicks.
	/// </summary>
	IEnumerator recoilWait()
	{
		if(repetirOn == false)
		{
			cauraObj.GetComponent<SpriteRenderer>().enabled = false;
			RepetirStartAudio.Play();
			okidacOn = true;
			recoil ();
			yield return new WaitForSeconds (0.1f);
		}
		recoil ();
		RepetirStopAudio.Play ();
	}

	void OkidacGui()
	{
		Okidac ();
	}
	/// <summary>
	/// Does the same as releasing the mouse button, for GUI callers.
	/// </summary>
	void okidacStopGui()
	{
		okidacA.Play ("okidacstop");
		rafalBool = false;
		if(rep == true)
		{
			recoil ();
			rep = false;
			RepetirStopAudio.Play ();
		}
		else
		{
			rep = false;
		}
	}
}
