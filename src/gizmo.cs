/*
 * Lets the player drag this part along its local x axis between XlockMin and XlockMax, with y and
 * z held at 0. Pulling it back past XlockMax sends repetirDown, metakOn and repetirReflection to
 * the "Telo" object once per grab and sets shakeRotate's statics for the shake. Releasing hands
 * the part back to its Animator.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class gizmo : MonoBehaviour {
	private AudioSource TrigerAudio;
	public float XlockMin;
	public float XlockMax;
	private Vector3 screenPoint;
	private Vector3 offset;
	private float lockedYPosition;
	public static bool isOn = false;
	public bool machine;
	private SpriteRenderer metakCevS;
	private Animator repet;
	private GameObject telo;
	private GameObject metakCev;
	private GameObject Parent;
	private float Skala;
	void Start () {
		telo = GameObject.Find("Telo");		
		repet = GetComponent<Animator>();
		TrigerAudio = GameObject.Find("Click").GetComponent<AudioSource>();
	    Parent= transform.parent.parent.gameObject;
		Skala = Parent.transform.localScale.x;
	}
	void Update () {
		
		// Mathf.Clamp tests the lower bound first, so mirror decides which field acts as the lower
		// limit; while either repetirOn flag is set both bounds are XlockMax, pinning the part
		// there.
		if (!Control.repetirOn && !Control_Rifle.repetirOn) { 
			if(_gameControl.mirror){
				transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, XlockMin, XlockMax), 0, 0);
			}else{
				transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, XlockMax, XlockMin), 0, 0);
			}}

		else
			{
			transform.localPosition = new Vector3 (Mathf.Clamp (transform.localPosition.x, XlockMax, XlockMax), 0, 0);
		}
	}
	
	void OnMouseDown(){		
		if (!guicontrol.settingsBool) {
			if(!Control.stuck){
				isOn = true;
				shakeRotate.rotateFloat = 0.1f;
				shakeRotate.rotate = 1;
				
				if (machine) {
					shakeRotate.rotate = 0;
				}
			    
					repet.speed = 0f;
					GetComponent<Animator> ().enabled = false;
					lockedYPosition = 0;
					screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
					// The Animator is disabled so it does not overwrite the dragged position, and
					// offset keeps the part at the distance from the pointer it had when grabbed.
					offset = gameObject.transform.localPosition - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, lockedYPosition, screenPoint.z));				
				}
			else 
				{telo = GameObject.Find("Telo");
				telo.SendMessage("recoil");	
			}}
	}
	
	void OnMouseDrag(){
		// Only a grab that OnMouseDown set up moves the part.
		if (guicontrol.settingsBool || Control.stuck) return;
		Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, lockedYPosition, screenPoint.z);
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + offset;
		
		if (!machine) {
			
			if(!Control.zadnjiMetak){
				// Divides by Skala, the grandparent's x scale read in Start, so with a Skala of
				// 1.1 a computed 2.2 becomes a local 2.0.
				transform.localPosition = currentPosition/Skala;
				
			}
			else{
				transform.localPosition = currentPosition*1.01f;
			}

			
		} else {
			transform.localPosition = currentPosition;
		}

		
		if (isOn) {//proverava da li je repetir povucen
			if(Control.brojmetkova>0 && !Control.firstRecoil || Control_Rifle.brojmetkova>0 && !Control_Rifle.firstRecoil){
				if(!_gameControl.ammo){
					if(!Control.zadnjiMetak){
						telo.SendMessage ("metakOn");	
					}
				}else{
					if(!Control.dugmeOn){        //za beskonacne metke
						telo.SendMessage ("metakOn");
					}
				}
			}
			
			// isOn is cleared here, so the messages below go out only once per grab.
			if (transform.localPosition.x < XlockMax) {			
				isOn = false;
				
				telo = GameObject.Find ("Telo");
				
				telo.SendMessage ("repetirDown");
				telo.SendMessage ("metakOn");
				telo.SendMessage ("repetirReflection"); //animracija metka (izbacenog)
				
				shakeRotate.rotateFloat = 0.1f;
				shakeRotate.rotate = 3;
				
				if (machine) {
					shakeRotate.rotate =1;		//smanjen recojl za mashine gun
					if(Control_Machine.brojmetkova==1)
				{GameObject.Find("MetakR1").GetComponent<SpriteRenderer>().enabled=false;
						telo.SendMessage("belt");	} 		
				}	
			}}

	}
	
	void OnMouseUp(){	
		GetComponent<Animator>().enabled = true;
		shakeRotate.rotateFloat = 0.1f;
		shakeRotate.rotate = 0;
		// Only a release at or behind XlockMax restarts the "repetir" animation and clears
		// Control.zadnjiMetak.
		if (transform.localPosition.x <= XlockMax) {
			repet.speed = 0.1f;
			repet.Play ("repetir");
			Control.zadnjiMetak=false;
			Debug.Log("zadnjiMetak je " +Control.zadnjiMetak);
		}
		
	}}
