using UnityEngine;
using System.Collections;

/// <summary>
/// The shotgun's shell: a tap loads it, and Control_Shotgun lays the next.
/// </summary>
public class destroythis : MonoBehaviour {
	public static bool animRun;

	void OnMouseDown(){
		if(!animRun){
			animRun=true;
			StartCoroutine("punjenje");}
	}

	IEnumerator punjenje(){
		yield return new WaitForSeconds(0.5f);
		Control_Shotgun.brojmetkova++;
		animRun=false;
		Destroy(gameObject);
	}
}
