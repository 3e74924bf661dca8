using UnityEngine;

/// <summary>
/// The one-time purchase of the pro version; the answer goes to _gameControl on "TheGame".
/// </summary>
public class _buysetup : MonoBehaviour {
	public static bool isbought;

	public void BuyNonConsumable(){
		if(Billing.Store.Buy("pro")){
			GameObject.Find("TheGame").SendMessage("Kupljena");}
		else{
			GameObject.Find("TheGame").SendMessage("Ponistena");}
	}
}
