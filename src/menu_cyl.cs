using UnityEngine;

/// <summary>
/// A weapon on the list; isChecked marks a locked pro weapon until the copy is bought.
/// </summary>
public class menu_cyl : MonoBehaviour {
	public bool isChecked;
	public static bool change, imgChecked;

	void Update () {
		if(detectSwipe.kupljenaApp){
			isChecked=false;}
	}
}
