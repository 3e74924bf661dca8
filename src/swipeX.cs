using UnityEngine;

public class swipeX : MonoBehaviour {
	// The weapon shown on the list, 1 to 11.
	public static int pozicija = 1;
}
