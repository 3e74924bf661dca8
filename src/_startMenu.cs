using UnityEngine;
using UnityEngine.UI;

public class _startMenu : MonoBehaviour {
	public GameObject weapons; //game object za koji se vezuje skripta
	public GameObject MeniRotate;
	private AudioSource OnMenuSwitch;
	public Sprite S0, S1;
	
	void Start () {			
		OnMenuSwitch = GameObject.Find ("ClipAudio").GetComponent<AudioSource> ();
	}
	
	/// <summary>
	/// Swaps in the pressed sprite while the button is held.
	/// </summary>
	void OnMouseDown(){
		GameObject.Find ("HandGunsButtOn").GetComponent<SpriteRenderer> ().sprite = S1;
		Debug.Log ("down");
	}
	
	void OnMouseUp(){
		GameObject.Find ("HandGunsButtOn").GetComponent<SpriteRenderer> ().sprite = S0;
		Debug.Log ("UP");
	}
	/// <summary>
	/// Opens the weapon list (menuInt = 1) only when the release hits the weapons object and no
	/// info or more-games overlay is up.
	/// </summary>
	void Update (){
		if(Input.GetMouseButtonUp(0)){  //ukljucuje se kad se pusti levi taster misa
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);  //generise ray iz ekrana ka misu
			RaycastHit hit;		
			if (Physics.Raycast (ray, out hit) && !guicontrol.infoOn && hit.collider.gameObject.name == weapons.name && !guicontrol.moreGamesActive) { //generise ray iz ekrana    i proverava da li se sudara sa bilo kojim objektom
				_gameControl.revoBool=false;
				_gameControl.menuInt=1;
				OnMenuSwitch.Play();
				GameObject.Find("HandGunsButtOn").GetComponent<SpriteRenderer>().sprite = S1;
			}
		}	
	}
}
