using UnityEngine;

/// <summary>
/// The handgun controller's shared state, which gizmo reads.
/// </summary>
public class Control : MonoBehaviour {
	public static bool repetirOn, stuck, zadnjiMetak, firstRecoil, dugmeOn;
	public static int brojmetkova;
}
