/*
 * Drives the weapon-selection menu. Horizontal swipes on this object step the shared position
 * swipeX.pozicija through 1–11 and show that weapon's description, while a tap selects the weapon.
 * Update records the press position and time, then raycasts on release; if the hit object has this
 * object's name, distance and speed decide between swipe and tap. A tap checks the menu_cyl on the
 * object named after the position. If it is checked, a purchase message is sent; otherwise
 * _gameControl.menuInt is set to 2. Each change is saved under "pozOruzja".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class detectSwipe : MonoBehaviour
{
	/// <summary>
	/// A swipe within 30 degrees of the horizontal axis counts as left or right.
	/// </summary>
	private const float                 mAngleRange =           30;         // degrees 
	private const float                 mMinSwipeDist =         10.0f;
	/// <summary>
	/// Pixels per second: 200 pixels in 0.5 seconds gives 400, which passes.
	/// </summary>
	private const float                 mMinVelocity =          60.0f;
	public static bool pro = false ; 
	public static bool pro1 = false ;
	public static bool pro2 = false ;
	public static bool pro3 = false ;
	private int test1;

	private AudioSource zvuk;
	public AudioClip choose;
	public AudioClip swipe;
	private GameObject go_pro;
	
	/// <summary>
	/// The row index is the position, and column 1 holds the text shown; position 11 has no row of
	/// its own and uses row 0.
	/// </summary>
	public static string[,] oruzja_opis = new string [ , ]
    {
        
{"0 tj 11" , "BELT: 100 rounds\nRate of Fire: 750 RPM\nCALIBER: .50 BMG"},
{"1 pozicija" , "MAGAZINE SIZE: 11\nAction: Double\nCARTRIDGE: 10 mm" },
{"2 pozicija" , "MAGAZINE SIZE: 8\nAction: Single\nCARTRIDGE: 8x22 mm Nambu"},
{"3 pozicija" , "MAGAZINE SIZE: 15\nAction: Semi / Full auto\nCARTRIDGE: 9 x 19mm (PARA)"},
{"4 pozicija" , "MAGAZINE SIZE: 30\nAction: Full-Auto\nCARTRIDGE: 9 x 19mm (Luger)" },
{"5 pozicija" , "MAGAZINE SIZE: 10\nAction: Single/Double\nCARTRIDGE: 9 x 19mm (PARA)"},
{"6 pozicija" , "MAGAZINE SIZE: 30\nRate of fire: 650 rpm\nCARTRIDGE: 7.62x51mm" },
{"7 pozicija" , "MAGAZINE SIZE: 2\nACTION: Break-Action\nCALIBER: 12 or 20 gauge" },
{"8 pozicija" , "CAPACITY: Up to 6 sec\nAction: Single shot\nEFF RANGE:  67 feet" },
{"9 pozicija" , "MAGAZINE SIZE: 7\nAction: Single\nCALIBER: .45 ACP" },
 {"10 pozicija" , "BATTERY CAPACITY: 30\nAction: Semi And Full-Auto\nCALIBER: Laser" },
       
      };
		private readonly Vector2                    mXAxis = new Vector2(1, 0);
		private readonly Vector2                    mYAxis = new Vector2(0, 1);
	
	
	public static int curNum ; 
	private Vector2                			mStartPosition;
		private float                       mSwipeStartTime;
		public static bool kupljenaApp; 
		void Awake()
	{
			if(!MusicOnOff.musicOn){
					GameObject.Find("menuMusic").GetComponent<AudioSource>().mute  =  true;
			}
	}


		void Start()
	{
        if (PlayerPrefs.HasKey("kupljenaAplikacija"))
        {
            // A stored value above 0 means purchased; a missing key means not purchased.
            kupljenaApp = PlayerPrefs.GetInt("kupljenaAplikacija") > 0;
        }
        else
        {
            kupljenaApp = false;
        }

			StartCoroutine(PustiOpisStart());

			zvuk = GetComponent<AudioSource>();

	}

		private int redniBroj;
	
		IEnumerator PustiOpisStart() {
			yield return new WaitForSeconds(0.5f);
			redniBroj = swipeX.pozicija;
			if(GameObject.Find("Descr") != null){  
				// Only rows 0–10 exist, so position 11 reads row 0.
				if(redniBroj < 11){GameObject.Find("Descr").GetComponent<Text>().text = oruzja_opis[redniBroj,1];
				}else{ GameObject.Find("Descr").GetComponent<Text>().text = oruzja_opis[0,1];
					redniBroj = 0 ; 
				}
			}	
		}

		
		
		private bool isClicked = false; 
		private string stat; 
		private void Update()
	{
			// Input is ignored while the more-games panel is active.
			if(!guicontrol.moreGamesActive) {
			if(Input.GetMouseButtonDown(0))
				{
								isClicked = true;
								mStartPosition = new Vector2(                       Input.mousePosition.x,                       Input.mousePosition.y                   );
								mSwipeStartTime = Time.time;
								
								}
				
				// isClicked makes sure a release is only handled after a press seen here.
				if(Input.GetMouseButtonUp(0) && isClicked)
				{
						isClicked = false;
						 
						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		                 RaycastHit hit;
		
		                if (Physics.Raycast (ray, out hit)) {
								float                   t = Time.time - mSwipeStartTime;
								Vector2                 p = new Vector2( Input.mousePosition.x, Input.mousePosition.y);
								Vector2                 dP = p - mStartPosition;
								float                   v = dP.magnitude / t;
		
								// The hit object is matched by name, not by reference.
								if( hit.collider.gameObject.name  == this.name ){
										if( (v > mMinVelocity) && (dP.magnitude > mMinSwipeDist) )
								{
										// Normalize
										dP.Normalize();
					
										//
										// Angle bitween x axis
										//
										float angle = Vector2.Dot(dP, mXAxis);
										// After normalising, a rightward drag (1,0) gives 0
										// degrees and a leftward one (-1,0) gives 180, which the
										// next branch catches as 180 minus angle below 30.
										angle = Mathf.Acos(angle) * Mathf.Rad2Deg;          // Rad to deg
										if (angle < mAngleRange)
												{ 
													swipeX.pozicija ++;
														
													// Wraps forward: 11 + 1 = 12 becomes 1.
													if(swipeX.pozicija>11){swipeX.pozicija = 1 ; }
											redniBroj = swipeX.pozicija;
													if(redniBroj < 11){GameObject.Find("Descr").GetComponent<Text>().text = oruzja_opis[redniBroj,1];
															}else{ GameObject.Find("Descr").GetComponent<Text>().text = oruzja_opis[0,1];
															redniBroj = 0 ; 
													

											}
													PlayerPrefs.SetInt("pozOruzja", swipeX.pozicija);
													zvuk.PlayOneShot(swipe);
													Debug.Log("pozicija je " + swipeX.pozicija);
											stat=""+swipeX.pozicija;
													
												}
										else if ((180.0f - angle) < mAngleRange)
												{

													swipeX.pozicija --;
														
													// Wraps backward: 1 - 1 = 0 becomes 11.
													if(swipeX.pozicija<1){swipeX.pozicija = 11 ; }
												
											redniBroj = swipeX.pozicija;
													if(redniBroj < 11){GameObject.Find("Descr").GetComponent<Text>().text = oruzja_opis[redniBroj,1];
															}else{ GameObject.Find("Descr").GetComponent<Text>().text = oruzja_opis[0,1];
															redniBroj = 0 ; 
													

											}
													PlayerPrefs.SetInt("pozOruzja", swipeX.pozicija);   
													
													Debug.Log("pozicija je " + swipeX.pozicija);
													zvuk.PlayOneShot(swipe);
											stat=""+swipeX.pozicija;
												}
										else
										{
											// Vertical swipe ???
											angle = Vector2.Dot(dP, mYAxis);
											angle = Mathf.Acos(angle) * Mathf.Rad2Deg;           // Rad to deg
											if (angle < mAngleRange)
											{

											}
											else if ((180.0f - angle) < mAngleRange) {

											}
										}
								}
								else{ 
									// A release that is too short or too slow counts as a tap;
									// WaitASec resets the menu_cyl flags 1.5 seconds later.
									StartCoroutine(WaitASec());

										zvuk.PlayOneShot(choose);
										stat=""+swipeX.pozicija;
												
								
										// The object searched for is named by the position number,
										// for example "4".
										pro  =  GameObject.Find(stat).GetComponent<menu_cyl>().isChecked;
                   Debug.Log("isChecked = " + pro);
                        if (pro)
                        {
                            GameObject.Find("_Univerzalni_IAP").SendMessage("BuyNonConsumable");
                            PlayerPrefs.SetInt("pozOruzja", swipeX.pozicija);
                            

                            Debug.Log("flurry info Pro = " + swipeX.pozicija);

							if(!Application.isEditor){
								// Outside the editor, this calls a Java method on the current
								// Android activity and passes it the chosen position.
								using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
								{
									using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
									{
										jo.Call("callFlurry_single" ,  "Redni Broj Pro:" +  swipeX.pozicija);
									}
								}
							}
                        
							}else{
								_gameControl.menuInt =  2;
								PlayerPrefs.SetInt("pozOruzja", swipeX.pozicija);
                            Debug.Log("_gameControl.menuInt je " + _gameControl.menuInt);
							
                            }




								if(GameObject.Find("SndOnOff") != null){
										// The sound toggle is hidden once a weapon is chosen.
										GameObject.Find("SndOnOff").SetActive(false);
								}

									}
							} 
			                }
               }
            }

 }

		void swipex(){
			
		}
		void otvoriOruzje(){
				// Sends "Enter" to the object named GO and saves the current position.
				GameObject.Find("GO").SendMessage("Enter");
				PlayerPrefs.SetInt("pozOruzja", swipeX.pozicija);
		}
	
		IEnumerator WaitASec(){
		yield return new WaitForSeconds(1.5f);
		menu_cyl.change = false;
		menu_cyl.imgChecked = true ; 
		}

	}
