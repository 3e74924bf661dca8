using UnityEngine;

/// <summary>
/// The Canvas: shared UI state and the messages that the other scripts send to "Canvas".
/// </summary>
public class guicontrol : MonoBehaviour {
	public static bool settingsBool, infoOn, moreGamesActive, camOn;
	// Returns from the gun screen; _gameControl shows an interstitial at 5.
	public static int P;

	/// <summary>
	/// Closes the info overlay, or on the gun screen counts the return, saves and reports the shots
	/// fired and goes back to the list.
	/// </summary>
	public void CallIN(){
		if(infoOn){
			infoOn=false;}
		else if(_gameControl.menuInt==2){
			P++;
			_gplay.UpdateScore();
			_gameControl.menuInt=1;}
	}

	public void reklama(){
		if(!Application.isEditor){
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity" ))
				{
					obj_Activity.Call("ShowInterstitial",string.Empty);
				}
			}}
	}

	/// <summary>
	/// The guns ask for an ad here; a bought copy gets none.
	/// </summary>
	public void PozoviReklamu(){
		if(!detectSwipe.kupljenaApp && !_buysetup.isbought){
			reklama();}
	}

	public void mGamesBooFALSE(){
		moreGamesActive=false;
	}

	public void settingsOff(){
		settingsBool=false;
	}

	/// <summary>
	/// After a cancelled purchase on the weapon list: back to the main menu, as Escape does there.
	/// </summary>
	public void back(){
		Destroy(GameObject.Find("MeniRotate(Clone)"));
		_gameControl.menuInt=0;
	}
}
