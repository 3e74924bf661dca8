/*
 * Holds only the static flag musicOn, which is true until something sets it.
 */
using UnityEngine;

public class MusicOnOff : MonoBehaviour {
	public static bool musicOn = true;
}
