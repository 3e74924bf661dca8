/*
 * Holds only the static flag bodyMove, which is false until something sets it.
 */
using UnityEngine;

public class springdump : MonoBehaviour {
	public static bool bodyMove;
}
