/*
 * Runs the game's screen flow from the static menuInt, whose values 0, 1, 2 and 3 pick the
 * branches of the loading coroutine. Other scripts write menuInt directly, as _startMenu does when
 * its weapon button is released. Update notices the change against smalMenuInt and restarts
 * loading, which after a short delay builds or destroys the menu and weapon objects and shows or
 * hides the Android banner. Update also applies slow motion and routes the Escape key back through
 * the screens, while Kupljena and Ponistena store purchase flags in PlayerPrefs that the ad
 * branches check.
 */
using UnityEngine;
using System.Collections;

public class _gameControl : MonoBehaviour {
    private bool bannerBool;
	public static bool runonce = true;
	public static int BulletNum;
	public static int gunNum;
	public static bool load;
	public static int menuInt;
	public int smalMenuInt;
	public static bool revoBool,slowmo,ammo,flash,vibrate,mirror,rafal;
	/// <summary>
	/// Records a purchase: "kupiti" is saved as 0 because pro is false, and "kupljenaAplikacija" as
	/// 1; the ad branches skip ads when kupljenaApp or _buysetup.isbought is true.
	/// </summary>
	public void Kupljena() 
	{
		detectSwipe.pro = false;
		_buysetup.isbought = true;
		detectSwipe.pro = false;
		PlayerPrefs.SetInt ("kupiti", (detectSwipe.pro) ? 1 : 0);
		PlayerPrefs.Save ();
		Debug.Log ("pro = " + detectSwipe.pro);
		detectSwipe.kupljenaApp = true;
		PlayerPrefs.SetInt ("kupljenaAplikacija", (detectSwipe.kupljenaApp) ? 1 : 0);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Removes the "kupiti" key and, only while on screen 1, has the Canvas run its "back" method
	/// through SendMessage.
	/// </summary>
	public void Ponistena()
	{
		PlayerPrefs.DeleteKey ("kupiti");
		PlayerPrefs.Save ();
		Debug.Log ("kupiti = ");
		if(menuInt==1){
			GameObject.Find("Canvas").SendMessage("back");}
	}

	void OnEnable()	{
	}
	/// <summary>
	/// Lets the ad on entering screen 2 fire at most once; Start clears it, so once per scene load.
	/// </summary>
	private bool advOnStart;
	/// <summary>
	/// True while the exit panel is up; WaitForBool flips it, so Escape alternates between opening
	/// and removing the panel.
	/// </summary>
	private bool dialogOn;
	private int rand;
	public GameObject panelExit;
	public GameObject moreGamesPanel;
	public static string stat;
	private bool nijeKupljena;
	void Start () {
		advOnStart = false;
		if (PlayerPrefs.HasKey ("kupiti"))
			nijeKupljena = PlayerPrefs.GetInt ("kupiti") > 0;

		// Picks the orthographic size from the aspect ratio: 1920x1080 gives 1.78 and size 5,
		// 1280x800 gives 1.6 and size 6, and 4:3 gives 1.33 and size 7.
		if (Camera.main.aspect >= 1.7) {
			Debug.Log ("16:9");
			
			GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=5;
		}
		else if (Camera.main.aspect >= 1.5) {
			Debug.Log ("16:10");
			GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=6;
		}
		else {
			Debug.Log ("4:3");
			GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=7;
		}
		if(!moreGamesPanel.activeInHierarchy){
			guicontrol.moreGamesActive=false;
		}
		gunNum = rand;
		StartCoroutine( "loading" );
		
		// Random.Range with int bounds excludes the maximum, so this yields 1 to 5.
		BulletNum = Random.Range (1, 6);
		Mirror.Ogled = false;
		PlayerPrefs.SetInt ("Ogled", (Mirror.Ogled)?1:0);
		PlayerPrefs.Save();
	}


	void Update () {
		// fixedDeltaTime is scaled with timeScale so physics still steps every 0.02 s of real
		// time; at 0.25 that is 0.005 of game time per step.
		if (slowmo && menuInt==3 && !guicontrol.settingsBool) {
			Time.timeScale = 0.25f;
			Time.fixedDeltaTime = 0.02F * Time.timeScale;				
		}
		else{
			Time.timeScale=1;
			Time.fixedDeltaTime = 0.02F * Time.timeScale;
		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			if(!guicontrol.settingsBool){
				if(menuInt==2){
					GameObject.Find("Canvas").SendMessage("CallIN");
				// At a count of 5 or more, non-buyers get an ad and the counter restarts at 0.
				if (guicontrol.P>=5){
						if(!_buysetup.isbought){

					GameObject.Find("Canvas").SendMessage("reklama");
					
					guicontrol.P=0;
					
					Debug.Log ("REKLAMA!!!!!!");}
						else 
						{Debug.Log ("KUPLJENA");}
				}}
					// On screen 1 an open more-games panel is closed first; otherwise the spawned
					// weapon and rotating menu are destroyed, found by the "(Clone)" suffix Unity
					// gives instantiated objects.
					if(menuInt==1){
					if(moreGamesPanel.activeInHierarchy){ 
						moreGamesPanel.SetActive(false);GameObject.Find("Canvas").SendMessage("mGamesBooFALSE");
						guicontrol.moreGamesActive=false;}
					else{
						if(!guicontrol.infoOn)
					{ menuInt=0;}
					else
					{	GameObject.Find("Canvas").SendMessage("CallIN");}
					Destroy (GameObject.Find(swipeX.pozicija	+"(Clone)"));
					Destroy (GameObject.Find("MeniRotate(Clone)"));
					}}				
			else if(menuInt==0){
					if(moreGamesPanel.activeInHierarchy){						
						moreGamesPanel.SetActive(false);GameObject.Find("Canvas").SendMessage("mGamesBooFALSE");
						guicontrol.moreGamesActive=false;}
					else{
						if(!guicontrol.infoOn)
						{
						// The first Escape shows the exit panel and destroys the menu; the next
						// one calls RemoveExitPanel, which rebuilds the menu.
						if(dialogOn){
								RemoveExitPanel();				}
							else {
								panelExit.SetActive(true);
								Destroy(GameObject.Find("Menu(Clone)"));
								StartCoroutine("WaitForBool");}
						}
					else {
								GameObject.Find("Canvas").SendMessage("CallIN");
								Mirror.Ogled = false;
								PlayerPrefs.SetInt("Ogled", (Mirror.Ogled)?1:0);
								PlayerPrefs.Save();
								guicontrol.infoOn=false;}
								if(GameObject.Find(swipeX.pozicija	+"(Clone)")!=null){
								Destroy (GameObject.Find(swipeX.pozicija	+"(Clone)"));			
								Debug.Log (" Destroy (GameObject.Find (swipeX.pozicija + \"(Clone)\") ");
								Debug.Log ("UGASENO");}
					}}
			} else {
				guicontrol.settingsBool=false;		
				GameObject.Find("Canvas").SendMessage("settingsOff");
			}

		}

		// Any script that writes a new menuInt triggers one loading run on the next frame; writing
		// the same value does nothing.
		if(smalMenuInt!=menuInt){
				smalMenuInt = menuInt;
				StartCoroutine( "loading" );
		}
	}

	public void  ExitGame(){
		Application.Quit();
		Debug.Log ("EXIT");
	}

	/// <summary>
	/// Restores the Menu destroyed when the exit panel opened, creating one from Resources only if
	/// none exists, so repeated calls don't stack copies.
	/// </summary>
	public void RemoveExitPanel()
	{
		if(GameObject.Find("Menu(Clone)")==null) {
			GameObject go = Instantiate(Resources.Load("Menu")) as GameObject;
			go.transform.parent = this.transform;
		}
		panelExit.SetActive(false);
		StartCoroutine("WaitForBool");
		Debug.Log("VISE MENIJA  2 ");
	}


	IEnumerator WaitForBool() {
		yield return new WaitForSeconds(0.05f);
		dialogOn = !dialogOn;
	}

	IEnumerator loading (){
		if(!moreGamesPanel.activeInHierarchy){
			guicontrol.moreGamesActive=false;}
		yield return new WaitForSeconds(0.212f);
		switch( menuInt){
		case 3:
			load = true;
			break;
		case 2:	{
				bannerBool=false;
				if(guicontrol.camOn)
				{
				GameObject.Find("Main Camera").GetComponent< Mirror >().enabled = true;
				Debug.Log("cam true");
				}
				load = true;
				if (!advOnStart){
				if(!detectSwipe.kupljenaApp) {
					if(!_buysetup.isbought) {
				GameObject.Find("Canvas").SendMessage("reklama");
				advOnStart=true;
				Debug.Log("Free");
					}
				} 
				else
				{
				Debug.Log("KUPLJENA");
				}
			}
			// Loads the prefab whose Resources name is swipeX.pozicija under "TheGame"; the Escape
			// handler later destroys it by that name plus "(Clone)", which also ends up in stat.
			GameObject go = Instantiate(Resources.Load( ""+swipeX.pozicija)) as GameObject;
				go.transform.parent = GameObject.Find("TheGame").transform;
				stat = go.name;
			if (Camera.main.aspect >= 1.7) {
				Debug.Log ("16:9");
				GameObject.Find("Canvas").GetComponent<Animator>().Play("panelAnim");
				GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=5;
				go.transform.localScale=new Vector3(1,1,1);
			}
			else if (Camera.main.aspect >= 1.5) {
				Debug.Log ("16:10");
				GameObject.Find("Canvas").GetComponent<Animator>().Play("panelAnim");
				GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=6;
				go.transform.localScale=new Vector3(1.1f,1.1f,1f);
			}
			else {
				GameObject.Find("Canvas").GetComponent<Animator>().Play("panelAnim43");
				GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=7;
				go.transform.localScale=new Vector3(1f,1f,1f);
			}
			Debug.Log("flurry info = " + stat);
				Destroy (GameObject.Find("MeniRotate(Clone)"));

			if(!Application.isEditor){
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity" ))
				{
					obj_Activity.Call("HideBanner",string.Empty);
				}			
			}}
			
			if(!Application.isEditor){
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity" ))
					{
						obj_Activity.Call ("callFlurry_single",("Redni Broj:"+stat ));
					}
				}}
			
			break;}
			
			
		case 1:
				load = true;
				bannerBool = true;

				// With revoBool set, menuInt goes back to 0, which Update sees next frame and
				// answers with the screen 0 branch.
				if(!revoBool){
				Destroy (GameObject.Find(""+gunNum+"(Clone)"));
				Destroy (GameObject.Find("HandgunMenu(Clone)"));
				Destroy (GameObject.Find("Menu(Clone)"));
				GameObject go = Instantiate( Resources.Load( "MeniRotate" )) as GameObject;
				go.transform.parent = this.transform;
					if(!detectSwipe.kupljenaApp){
						if(!_buysetup.isbought){
							if(!Application.isEditor){
							using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
							{
								using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity" ))
								{
									obj_Activity.Call("ShowBanner",string.Empty);
								}			
							}}
						}
				}
				
				}
					else {menuInt = 0;}
				
				break;
		case 0: 
				bannerBool = true;
				load = true;
				revoBool=false;
				Destroy (GameObject.Find(""+gunNum+"R(Clone)")); 
				Destroy (GameObject.Find("RevolverMenu(Clone)"));
				Destroy (GameObject.Find("HandgunMenu(Clone)"));
					Destroy (GameObject.Find("Menu(Clone)"));
					Destroy (GameObject.Find(""+gunNum+"(Clone)"));
					// Destroy takes effect at the end of the frame, so after this wait the old
					// menu is gone and the Find below returns null, which makes a fresh Menu get
					// built.
					yield return new WaitForEndOfFrame ();
					Destroy (GameObject.Find(""+gunNum+"(Clone)"));
					if(GameObject.Find("Menu(Clone)")==null)	{
					GameObject go = Instantiate(Resources.Load("Menu")) as GameObject;
					go.transform.parent = this.transform;	
					}
				GameObject.Find("Main Camera").GetComponent< Mirror >().enabled = false;

				if(!detectSwipe.kupljenaApp){
					if(!_buysetup.isbought){
						if(!Application.isEditor){
						using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
						{
							using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity" ))
							{
								obj_Activity.Call("ShowBanner",string.Empty);
							}			
						}}
					}
				}
				break;
		}
	}

	/// <summary>
	/// After 0.2 s, hides the banner when bannerBool is false and otherwise shows it unless a
	/// purchase flag is set; loading sets bannerBool true for screens 0 and 1 and false for screen
	/// 2.
	/// </summary>
	IEnumerator banner(){

		yield return new WaitForSeconds(0.2f);
		if(!bannerBool){
			Debug.Log ("NE");
			if(!Application.isEditor){
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity" ))
					{
						obj_Activity.Call("HideBanner",string.Empty);
					}			
				}}}


		else {
				Debug.Log ("DA");
				if(!detectSwipe.kupljenaApp){
					if(!_buysetup.isbought){
					if(!Application.isEditor){
					using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
					{
						using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity" ))
						{
							obj_Activity.Call("ShowBanner",string.Empty);
						}			
					}}
				}}
		}
	}
}
