/*
 * Shows an about panel whose company name, two downloaded text documents and phone element depend
 * on values from UnityCallSDK. Start maps the SDK's company name to a CompanyName value and
 * downloads two text files from a folder named after that value. Each finished download fills xy
 * or zc and then starts ChangeSize, which waits one frame and grows each background rect to its
 * text's height. OnEnable runs on every opening and refreshes the name label and the phone
 * element's visibility.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class AboutUI : MonoBehaviour {
	/// <summary>
	/// Set only in Start; it keeps the default None when the SDK reports an empty name.
	/// </summary>
	private CompanyName company;
	public Text companyName;

	/// <summary>
	/// Member names become folder names through ToString in Start, so renaming a member changes the
	/// download path.
	/// </summary>
	public enum CompanyName{
		None,
		cchl,
		ccsk,
		hs,
		jfh,
		lyt,
		sns,
		szlh,
		yly,
		zjld,
		zyhl,
		zytd

	}

	public Text zc;
	public Text xy;
    public GameObject phone;

	public RectTransform _xyRect;
	public RectTransform _zcRect;

	// Use this for initialization
	void Start () {
		// When the name is empty, nothing is downloaded and both texts keep their current content.
		if (UnityCallSDK.Instance.companyName != string.Empty) {
			company = GYManager.GetName (UnityCallSDK.Instance.companyName);
			Debug.Log ("companyName========" + company.ToString ());
			// The folder is the base path with the enum name appended, so the value ccsk ends the
			// path in ccsk.
			Load ("https://downloads.example/apk/raw/", company.ToString ());

		}
	}

	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// 当窗口打开时
	/// </summary>
	private void OnEnable(){
		if (UnityCallSDK.Instance.companyName != string.Empty) {
			companyName.text = UnityCallSDK.Instance.companyName;
		}
		// SDK code "100" returns a comma-separated reply and only the first field is read: "1"
		// shows the phone element and any other value hides it.
		string[] reply = UnityCallSDK.U3dCallSDKReturnString ("100", new string[] {
			"100"
		}).Split(',');
		if (reply [0] == "1") {
			phone.SetActive(true);
		} else {
			phone.SetActive(false);
		}
	}

	/// <summary>
	/// 改变布局背景大小适应文字大小。
	/// </summary>
	/// <returns>The size.</returns>
	private IEnumerator ChangeSize(){
		// Waiting until the end of the frame gives the layout time to size the Text rects for the
		// new text before their heights are read.
		yield return new WaitForEndOfFrame ();

		RectTransform xyRect = xy.GetComponent<RectTransform> ();

		// Width is kept and height becomes the text height plus 20, so text 300 tall gives a
		// 320-tall background.
		_xyRect.sizeDelta = new Vector2(_xyRect.sizeDelta.x,xyRect.sizeDelta.y+20);
	
		RectTransform zcRect = zc.GetComponent<RectTransform> ();

		_zcRect.sizeDelta = new Vector2(_zcRect.sizeDelta.x,zcRect.sizeDelta.y+20);
	}

	public static class GYManager{
		/// <summary>
		/// Names are tested in order with Contains and the first match wins; with no match the
		/// result is None, and the download folder is then named None.
		/// </summary>
		public static CompanyName GetName(string companyName){
			if (companyName.Contains ("璀璨互联")) {
				return CompanyName.cchl;
			} else if (companyName.Contains ("璀璨时空")) {
				return CompanyName.ccsk;
			} else if (companyName.Contains ("瀚索软件")) {
				return CompanyName.hs;
			} else if (companyName.Contains ("金凤凰")) {
				return CompanyName.jfh;
			} else if (companyName.Contains ("灵运通")) {
				return CompanyName.lyt;
			} else if (companyName.Contains ("赛诺斯")) {
				return CompanyName.sns;
			} else if (companyName.Contains ("塞卓联合")) {
				return CompanyName.szlh;
			} else if (companyName.Contains ("跃乐游")) {
				return CompanyName.yly;
			} else if (companyName.Contains ("指尖灵动")) {
				return CompanyName.zjld;
			} else if (companyName.Contains ("掌娱互联")) {
				return CompanyName.zyhl;
			} else if (companyName.Contains ("指娱天地")) {
				return CompanyName.zytd;
			}
			return CompanyName.None;
		}
	}
	/// <summary>
	/// Load the specified path.
	/// </summary>
	/// <param name="path">Path.</param>
	public void Load(string path,string companyName){
		// No separator is inserted, so path must end with a slash.
		string curPath=path+companyName;
		StartCoroutine (GetPhotos(curPath,"yhxy"));
		StartCoroutine (GetPhotos(curPath,"yszc"));
	}

	/** 加载文本资源 */
	public IEnumerator GetPhotos(string path,string fileName)
	{
		string info = path + "/" + fileName + ".txt";
		Debug.Log ("info=="+info);
		WWW w = new WWW(info);
		yield return w ;
		// On an error neither text nor any size changes.
		if (w.isDone && string.IsNullOrEmpty (w.error)) {
			switch (fileName) {
			case "yhxy":
                    xy.text = w.text;
                    break;
			case "yszc":
                    zc.text = w.text;
                    break;
			}
			// Each successful download starts its own resize, so both panels are resized twice.
			StartCoroutine (ChangeSize ());
		}
		w.Dispose ();
	}

}
