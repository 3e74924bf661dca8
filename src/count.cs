using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the rounds left and the capacity that the gun sets every frame.
/// </summary>
public class count : MonoBehaviour {
	public static int brojMetkova, brojMaxMetkova;

	void Update () {
		GetComponent<Text>().text = brojMetkova + "/" + brojMaxMetkova;
	}
}
