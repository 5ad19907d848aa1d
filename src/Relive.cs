/*
 * Runs a revive-package panel. A purchase request goes to the SDK, and the first comma-separated
 * field of its reply decides what happens next. A "1" registers LoadAD as the callback that later
 * shows the tip. Closing hides the panel and clears GUI_Controller.missionrelive.
 */
using UnityEngine;
using UnityEngine.UI;

public class Relive : MonoBehaviour {

	public GameObject Heibao;
	public GameObject ADVideo;
	public GameObject AD;
	public GameObject Text;
	public GameObject Tip;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable () 
	{
	
	}
	public void BuyRelivePackage()
	{
		string[] sArray = UnityCallSDK.U3dCallSDKReturnString("53", new string[] { "53" }).Split(',');
		if(sArray[0] == "1")
		{
			UnityCallSDK.Instance.CallU3d2Sdk(LoadAD,"53");
			
			UnityCallSDK.adid = 53;
            Text.SetActive(true);
		}

		// Replies other than 0 to 3 fall through both branches and do nothing.
		if(sArray[0] == "0" || sArray[0] == "2" || sArray[0] == "3")
		{
			UnityCallSDK.U3dCallSDK("3", new string[] { "3" });
		}
	}

	public void CloseRelivePackage()
	{
		gameObject.SetActive(false);
		GUI_Controller.missionrelive = false;
	}
	
	public void LoadAD()
	{
	 	Tip.GetComponentInChildren<Text>().text = "恭喜成功复活";
		Tip.SetActive(true);
        Text.SetActive(false);
	}
}
