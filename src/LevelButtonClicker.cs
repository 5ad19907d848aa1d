/*
 * Handles a level-select button. Start turns loadcampaign 1 to 8 into a scene name GamePlay1 to
 * GamePlay8 and reads the level number from the object's name. A click plays a sound, turns the
 * label red, and calls LoadBegin 1.5 seconds later. LoadBegin either loads the scene directly or
 * goes through SDK code "113" with a timed fallback.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelButtonClicker : MonoBehaviour {

	public string levelname;	//关卡名
	public int loadlevel;	//加载的关卡
	public AudioClip btnClick;		//按钮声音
	public GameObject Loading;	//加载界面
	public int loadcampaign = 1;	//加载的章节
	// Use this for initialization
	void Start () {
		// Values outside 1 to 8 keep whatever levelname was set in the inspector.
		if (loadcampaign == 1) {
			levelname = "GamePlay1";
		} else if (loadcampaign == 2) {
			levelname = "GamePlay2";
		} else if (loadcampaign == 3) {
			levelname = "GamePlay3";
		} else if (loadcampaign == 4) {
			levelname = "GamePlay4";
		} else if(loadcampaign == 5){
			levelname = "GamePlay5";
		}else if(loadcampaign == 6){
			levelname = "GamePlay6";
		}else if(loadcampaign == 7){
			levelname = "GamePlay7";
		}else if(loadcampaign == 8){
			levelname = "GamePlay8";
		}

		// The Image's name is the GameObject's name, so the button must be named with an integer
		// such as "5", or int.Parse throws.
		loadlevel = int.Parse (GetComponent<Image>().name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void OnMouseDown(){//按钮点击音乐的播放
		
		// A missing soundfx key reads as 0, so sound plays only when it was stored as exactly 1.
		if(PlayerPrefs.GetInt("soundfx")==1){
			GetComponent<AudioSource>().PlayOneShot(btnClick);
		}
		GetComponentInChildren<Text> ().color = Color.red;
		Invoke ("LoadBegin",1.5f);         
	}

	public void LoadLevelname(){
		UnityCallSDK.loadlevel = levelname;
		Application.LoadLevel (levelname);
	}
	//加载场景
	public void LoadBegin(){
		PlayerPrefs.SetInt("currentLevel",loadlevel);

		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();

		string[] reply = UnityCallSDK.U3dCallSDKReturnString ("113", new string[] {
			"113"
		}).Split(',');
		// With "1" or "3", LoadLevelname is handed to the SDK as a callback and also scheduled to
		// run after 10 seconds.
		if (reply [0] == "1" || reply [0] == "3") {
			Loading.SetActive (true);
			UnityCallSDK.Instance.CallU3d3Sdk (LoadLevelname, "113");
			UnityCallSDK.loadlevel = levelname;

			Invoke ("LoadLevelname", 10f);
		} else {
			Loading.SetActive (true);
			Application.LoadLevel (levelname);
		}
	}
}
