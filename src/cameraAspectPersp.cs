/*
 * Widens the main camera's field of view as the aspect narrows: 93 at 1.7 or more, 98 at 1.5 or
 * more, else 110.
 */
using UnityEngine;

public class cameraAspectPersp : MonoBehaviour
{
					void OnEnable()
	{
	
		if(Camera.main.aspect>=1.7)  {
				GameObject.Find ("Main Camera").GetComponent<Camera>().fieldOfView=93f;
		}else	if(Camera.main.aspect>=1.5)	{	
				GameObject.Find ("Main Camera").GetComponent<Camera>().fieldOfView=98f;
	}else	{
		GameObject.Find ("Main Camera").GetComponent<Camera>().fieldOfView=110f
		;
	}

		
	}
}
