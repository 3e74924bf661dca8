/*
 * Holds only the static flag Ogled. Scena adds this component, disabled, to the camera.
 */
using UnityEngine;

public class Mirror : MonoBehaviour {
	public static bool Ogled;
}
