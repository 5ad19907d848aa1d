/*
 * Shows this clickable object only when the SDK channel and SDK reply allow it; clicking opens the
 * number package panel and stops the settings animation.
 */
using UnityEngine;

public class GetPackageWithNumber : MonoBehaviour {
	public GameObject NumberPackage ;
	public GameObject Settingobject ; 
	// Use this for initialization
	void Start () {
		// Hidden first, so any other channel keeps it hidden.
		gameObject.SetActive(false);
		if (UnityCallSDK.channel == "9488" || UnityCallSDK.channel == "9483") {
			string[] reply = UnityCallSDK.U3dCallSDKReturnString("130",new string[]{"130"}).Split(new[]{','}); 
			if(reply[0]=="1" || reply[0]=="3"){
				gameObject.SetActive(true);
			}else{
				gameObject.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		NumberPackage.SetActive(true);
		SettingAnimationLoader SAL = Settingobject.GetComponent<SettingAnimationLoader> ();
		SAL.stopSettinganimation();

	}
}
