/*
 * Redeems 11-character keys for 8 relives each, remembering used keys in PlayerPrefs as one
 * comma-joined string. Start loads that string into a list, CheckKey shows success or failure, and
 * HideAll closes the panel 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI ; 
using System.Collections.Generic ; 

public class KeyNumberPackage : MonoBehaviour {
	List<string> usedkey = new List<string> ();
	public GameObject succes,field ; 
	public InputField inputkey ; 
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetString ("keynumber") != null) {
			// A missing key reads as an empty string, which splits into one empty entry.
			string[] keys = PlayerPrefs.GetString("keynumber").Split(new[]{','}); 
			foreach(string key in keys){
				usedkey.Add(key) ;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable(){
		succes.SetActive (false);
		field .SetActive (false) ;
		inputkey.text = string.Empty ; 
	}
	public void CheckKey(){
		if (inputkey.text.Length == 11) {
			if(usedkey!= null){
				if(usedkey.Contains(inputkey.text)){
					field.SetActive(true) ;
					Invoke("HideAll",1.5f);
				}else{
					int relive = PlayerPrefs.GetInt("relive") ; 
					relive+=8 ; 
					UnityCallSDK.ReliveNum = relive ; 
					PlayerPrefs.SetInt("relive",relive);
					string getkey = PlayerPrefs.GetString("keynumber");
					// A leading comma keeps keys apart, e.g. an empty store plus a key gives a
					// comma then the key; the empty entry never matches 11-character input.
					getkey = getkey+","+inputkey.text ; 
					PlayerPrefs.SetString("keynumber",getkey);
					usedkey.Add(inputkey.text) ; 
					succes.SetActive(true) ;
					Invoke("HideAll",1.5f);
				}
			}else{
				int relive = PlayerPrefs.GetInt("relive") ; 
				relive+=8 ; 
				UnityCallSDK.ReliveNum = relive ; 
				PlayerPrefs.SetInt("relive",relive);
				PlayerPrefs.SetString("keynumber",inputkey.text);
				usedkey.Add(inputkey.text) ; 
				succes.SetActive(true) ;
				Invoke("HideAll",1.5f);
			}
			
		}else {
			field.SetActive(true) ;
			Invoke("HideAll",1.5f);
		}

	}
	public void HideAll(){
		gameObject.SetActive (false);
	}
}
