/*
 * Lets the player drag this lever along local x at the fixed height y, clamped between XlockMin
 * and XlockMax the same way as gizmo. While dragging and on release, a local x of -5.7 or less
 * sets Control_Shotgun.kocnicaOn and anything greater clears it. Release also plays either the
 * mosha clip or the lever's own sound.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class gizmoAngle : MonoBehaviour {
	private bool isOn;
	private AudioSource TrigerAudio;
	private AudioSource kocnicaAudio;
	public AudioClip mosha;
	public float XlockMin;
	public float XlockMax;
	public float y;
	private Vector3 screenPoint;
	private Vector3 offset;
	private float lockedYPosition;
	private Animator repet;
	private GameObject kocnica;

	void Start () {
		// Clears both repetirOn flags so Update starts with the lever free to move rather than
		// pinned at XlockMax.
		Control.repetirOn=false;
		Control_Rifle.repetirOn=false;
		kocnica = GameObject.Find("kocnica");
		repet = kocnica.GetComponent<Animator>();
		TrigerAudio = GameObject.Find("Click").GetComponent<AudioSource>();
		kocnicaAudio = GameObject.Find("kocnica").GetComponent<AudioSource>();
	}

	void Update () {
		if (!Control.repetirOn ) {	
			if(_gameControl.mirror){
				transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, XlockMin, XlockMax), y, 0);
			}else{
				transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, XlockMax, XlockMin), y, 0);
			}
		} 
		else {		
			transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, XlockMax, XlockMax), y, 0);
		}

	}

	void OnMouseDown(){
		if (!guicontrol.settingsBool) {
			isOn = true;
			GetComponent<Animator> ().enabled = false;
			lockedYPosition = y;
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			

			offset = gameObject.transform.localPosition - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, lockedYPosition, screenPoint.z));
				TrigerAudio.Play ();
		}
	}

	void OnMouseDrag(){
		// Only a grab that OnMouseDown set up moves the lever.
		if (!isOn) return;
		Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, lockedYPosition, screenPoint.z);
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + offset;

		transform.localPosition = currentPosition ;


		// The threshold is checked on every drag frame, so kocnicaOn follows the lever as it
		// moves, not just on release.
		if (transform.localPosition.x <= -5.7) {
			Control_Shotgun.kocnicaOn = true;		
		}
		else {Control_Shotgun.kocnicaOn = false;}
	}
	
	void OnMouseUp(){
		if (!isOn) return;
		isOn = false;
		if (transform.localPosition.x <= -5.7) {
			Control_Shotgun.kocnicaOn=true;	
			// Full volume is set before the mosha clip; the other branch plays the AudioSource's
			// own clip at its current volume.
			kocnicaAudio.volume=1;
			kocnicaAudio.PlayOneShot(mosha);
		} 
		else {Control_Shotgun.kocnicaOn = false;	
			kocnicaAudio.Play();
		}
	}
}
