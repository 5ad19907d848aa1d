/*
 * Drives the ammo refill popup through SDK code "52". The first field of the reply picks which
 * purchase element is visible and what BuyAmmoPackage does. With "1" it requests an ad and
 * receives LoadAD as its callback. With "0", "2" or "3" it makes SDK call "2" instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoPackage : MonoBehaviour {
    public GameObject Heibao;
    public GameObject AD;
    public GameObject Text;
    public GameObject Tip;

	// Use this for initialization
	void Start () {
		string[] reply = UnityCallSDK.U3dCallSDKReturnString ("52", new string[] {
			"52"
		}).Split(',');

		// Any other first field leaves both Heibao and AD in their current state.
		if(reply[0]=="0" || reply[0]=="2" ||reply[0]=="3"){

			Heibao.SetActive(true);	
			AD.SetActive(false);
		}
		if(reply[0]=="1"){
			Heibao.SetActive(false);	
			AD.SetActive(true);	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnEnable(){
		string[] reply = UnityCallSDK.U3dCallSDKReturnString ("52", new string[] {
			"52"
		}).Split(',');
		if(reply[0]=="0" || reply[0]=="2" ||reply[0]=="3"){

			Heibao.SetActive(true);	
			AD.SetActive(false);
		}
		if(reply[0]=="1"){
			Heibao.SetActive(false);	
			AD.SetActive(true);	
		}
	}

	//购买子弹
	public void BuyAmmoPackage(){
		string[] reply = UnityCallSDK.U3dCallSDKReturnString ("52", new string[] {
			"52"
		}).Split(',');
		if(reply[0]=="1"){
			UnityCallSDK.Instance.CallU3d2Sdk (LoadAD,"52");
			UnityCallSDK.adid = 52;
			Text.SetActive(true);
		}

		if(reply[0]=="0" || reply[0]=="2" ||reply[0]=="3"){
			UnityCallSDK.U3dCallSDK ("2",new string[] {"2"});
		}
	}
	//关闭弹窗
	public void CloseAmmoPackage(){
		// Besides hiding the popup, this sets Time.timeScale back to 1 and raises the showammoobj
		// flag.
		GUI_Controller.showammoobj = true;
		gameObject.SetActive (false);	
		Time.timeScale=1;
	}

	//补充子弹成功提示
	public void LoadAD(){
			// Runs as the ad callback, replaces the waiting element Text with a success tip.
			Tip.GetComponentInChildren<Text> ().text = "恭喜成功补充子弹";
			Tip.SetActive (true);
			Text.SetActive(false);
	}


}
