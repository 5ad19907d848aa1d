using UnityEngine;

public class InitializeSDK : MonoBehaviour {
	public GameObject Notice ;
	public GameObject Loading ;
	// Use this for initialization
	void Start () {
		// Gives the notice three seconds on screen before the SDK calls and loading begin.
		Invoke("ShowLoading",3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ShowLoading(){
		UnityCallSDK.U3dCallSDK("800",new string[]{"800"});
		UnityCallSDK.U3dCallSDK ("500",new string[]{"500"});
		// Both SDK calls run before the notice is swapped for the loading object.
		Notice.SetActive (false) ; 
		Loading.SetActive (true) ; 
	}
}
