/*
 * Downloads a numbered series of PNG images from a remote folder, caches them on disk, and cycles
 * them on a material as a timed slideshow. Start compares the stored day with today's. On a new
 * day, getTxt clears the cache through DELETEALL and fetches a text file. DownloadImg and SaveImg
 * then alternate, each saved image raising Num and maxNum, until a request fails; that failure
 * stamps the day and starts carousel. On the same day the saved image count is reused and carousel
 * starts at once. The PlayerPrefs keys "Last", "Links" and "maxNu" carry the day, the text and the
 * count between sessions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
public class _banner : MonoBehaviour
{
	
	public bool DebugOn = false;
	
	public string PACKAGE_NAME;
	public string URL_LOCATION;
	public string SIZE;
	public string MARKET_NAME;
	private string textFromServerFile;
	
	private int maxNum;
	private int LastUpdate ;
	private int curUpdate;
	
	public static string currentUrl ; 
	public Material UrlMat;
	
	public GameObject[] banners;
	
	Texture2D texture;
	public float SlideShowPause;
	private int Num = 1;
	private int currentNum = 1;
	// Use this for initialization
	void Start () {
		
		disableBanner();
		// Only the day of the month (1–31) is compared, so a stored 14 and a current 14 take the
		// cached path.
		curUpdate = System.DateTime.Now.Day;
		LastUpdate = PlayerPrefs.GetInt("Last");
		currentUrl = PlayerPrefs.GetString("Links");
		Debug.LogWarning(curUpdate + " || " + LastUpdate + "||" + currentUrl);
		
if(!DebugOn){
		// PlayerPrefs.GetInt returns 0 for a missing key, and 0 never equals a day, so the first
		// launch always downloads.
		if(LastUpdate != curUpdate ){
			maxNum = 0 ;	
			StartCoroutine("getTxt");
		}else{
			Debug.LogWarning("IS UPDATED");
			maxNum = PlayerPrefs.GetInt("maxNu");
			StartCoroutine("carousel");
		}
	}else{
		// DebugOn clears the cache and counters without starting any download or slideshow.
		StartCoroutine("DELETEALL");
		maxNum = 0 ;
			curUpdate ++;
	}
	}
	
	
	IEnumerator DownloadImg() {
		// For Num 1 this builds URL_LOCATION/PACKAGE_NAME.SIZE.MARKET_NAME_1.png, so local and
		// remote numbering stay in step.
		string url = URL_LOCATION + "/"+ PACKAGE_NAME + "."+SIZE+"." +MARKET_NAME+"_" +  Num +".png";
			Texture2D texture = new Texture2D(1,1);
			WWW www = new WWW(url);
	        yield return www;
		if (www.error == null) {
			www.LoadImageIntoTexture(texture);
			StartCoroutine(SaveImg(texture));
		} else {
			Destroy(texture);
			// A failed request ends the numbered series, and stamping today's day makes the next
			// Start skip the download.
			LastUpdate = System.DateTime.Now.Day;
			PlayerPrefs.SetInt("Last", LastUpdate);
			
			Debug.LogWarning(PlayerPrefs.GetInt("Last") +" ||"  + LastUpdate + "||" +maxNum) ;
			Debug.Log("WWW Error: "+ www.error);
			// A maxNum of 0 means no image was saved in this round, so there is nothing to show.
			if(maxNum !=0){
				StartCoroutine("carousel");
			}else{
				disableBanner();
			}
		}
	}

	IEnumerator SaveImg(Texture2D texture) {
		
		yield return new WaitForEndOfFrame();
		
		byte[] dataToSave = texture.EncodeToPNG();
		Destroy(texture);
		
		// Files are saved as Com1.png, Com2.png and so on, the names that carousel and DELETEALL
		// read back.
		string destination = Path.Combine(Application.persistentDataPath, "Com" + Num + ".png");
		try{
			File.WriteAllBytes(destination, dataToSave);
		}catch{ yield break; }
		Num ++;
		maxNum ++;
		PlayerPrefs.SetInt("maxNu", maxNum) ;
		PlayerPrefs.Save();
		// Starting the next download here chains requests for Num 1, 2, 3 and onward until one
		// fails.
		getThemAll();
		
	}
	void getThemAll(){
		StartCoroutine(DownloadImg());
	}
	private IEnumerator carousel()
    {   
		// Wraps around the cached set: with maxNum 3, currentNum 4 becomes 1 again.
		if(currentNum > maxNum){ currentNum = 1; }
		string path = "file:" + Application.persistentDataPath + "/Com" + currentNum +".png";
		WWW www = new WWW(path);
		yield return www;
	if (www.error == null) {
		enableeBanner();
			// The texture shown before is released, as each read of www.texture makes a new one.
			Destroy(texture);
			texture = www.texture;
			UrlMat.mainTexture = texture;			
			currentNum ++ ;
	} else {
		Debug.LogWarning("WWW Error: "+ www.error);
		// A read error restarts the cycle from the first image.
		currentNum = 1;
	}
    yield return new WaitForSeconds(SlideShowPause);
	// Banners are hidden between slides, and carousel restarts itself, so the slideshow loops for
	// as long as the object runs.
	disableBanner();
	Debug.LogWarning("Next ");
    StartCoroutine("carousel");
	}
	
	
	private IEnumerator getTxt()
	{
		// Waiting for DELETEALL to finish resets the old files and counters before any new image
		// is written.
		yield  return StartCoroutine("DELETEALL");
		
		string urlTxt = URL_LOCATION + "/"+ PACKAGE_NAME + "."+SIZE+"." + MARKET_NAME+ ".txt";
		Debug.LogWarning(urlTxt);
		WWW www = new WWW(urlTxt);
		yield return www;
		Debug.LogWarning(www.text);
		if (www.error == null) {
			currentUrl = www.text;
			PlayerPrefs.SetString("Links" , www.text );
			// A text of exactly "DELETE" only clears the cache; any other text starts downloading
			// from the current Num.
			switch (currentUrl) {
			case "DELETE":
					StartCoroutine("DELETEALL");
					break;
			default:
					StartCoroutine("DownloadImg");
					break;
			
			}
		} else {
			
			Debug.LogWarning("NO TXT FILE FOUND :"+ urlTxt);
			maxNum = 0 ; 
			disableBanner();
		}
		 
	}
	
	
	void disableBanner(){
		foreach (GameObject banner in banners) {
			banner.SetActive(false);
			
		}	
	}
	
	void enableeBanner(){
		foreach (GameObject banner in banners) {
			banner.SetActive(true);
		}	
	}
	
	int num;
	bool finished = false;
	
	/// <summary>
	/// Probes Com1, Com2 and onward by reading each file and deletes every one that loads, stopping
	/// at the first gap. It then resets "Links", "Last" and "maxNu"; "Last" set to 0 forces a
	/// download on the next Start.
	/// </summary>
	private IEnumerator DELETEALL()
	{
		disableBanner();
		num = 1 ; 
		finished = false ;
		while(!finished){
			string path = "file:" + Application.persistentDataPath + "/Com" + num +".png";
			WWW www = new WWW(path);
			yield return www;
			if (www.error == null) {
					string destination = Path.Combine(Application.persistentDataPath, "Com" + num + ".png");
					File.Delete(destination);
					num++;
			        } else {
			            finished = true;
				Debug.LogWarning("DELLETED ALL "+ www.error);
			        }
		
		}
		currentUrl = " ";
		PlayerPrefs.SetString("Links" , currentUrl );
		LastUpdate = 0 ;
		
		PlayerPrefs.SetInt("Last", LastUpdate);
		maxNum = 0 ;
		PlayerPrefs.SetInt("maxNu", maxNum) ;
		PlayerPrefs.Save();
		Debug.LogWarning("DELLETEDALL");
		
		
	}
	}
