/*
 * Draws the in-level HUD and the pause, mission-success and mission-failure screens with
 * immediate-mode GUI, laid out on a 1024 by 728 reference canvas that is scaled to the real
 * screen. Game state lives in public static flags that other scripts can read and set, so Awake
 * and Start set them again on every scene load. Update compares the kill count with
 * GameController.enemiesShouldDie and watches the ammo and relive flags, querying UnityCallSDK and
 * using the first comma-separated field of its reply to choose which panel to show. OnGUI draws
 * whichever screen the flags select, and its buttons reload the scene either directly or through
 * an SDK callback with a timed fallback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using LitJson;

public class GUI_Controller : MonoBehaviour
{
    /// <summary>
    /// Per-axis factor from the reference canvas to the current screen, recomputed on every OnGUI
    /// call.
    /// </summary>
    private Vector3 scale;
	/// <summary>
	/// Static fields outlive Application.LoadLevel, which is why Awake and Start reset them. resume
	/// shows the HUD, pause shows the pause menu, and missionSuccess and missionfailed show the end
	/// screens.
	/// </summary>
	public static bool pause = false;
	public static bool resume = false;
	public static bool gameover = true;
	public static bool gamestart = true;
	public static bool missionfailed=false;
	public static bool missionSuccess=false;
    public static bool missionrelive = false;
	/// <summary>
	/// Gate for the empty-ammo check in Update. GameController sets it false ten seconds into the
	/// level, and Update sets it back to true after one check, so the prompt is considered once
	/// each time it is opened.
	/// </summary>
	public static bool showammoobj=true;
	public static int magzenebullets=0;
	public static int totalbullets=0;
	public static float health=0;
	public GUIStyle pausebtnstyle,resumestyle,retrystyle,nextstyle,homestyle,textstyle,bulletstyle,titlestyle;
	public Texture BG,counterbg,healthbg,ammobg,fireButton;
    /// <summary>
    /// Reference canvas size that every rectangle in OnGUI is written against.
    /// </summary>
    private float originalWidth = 1024;
	private float originalHeight = 728;
    /// <summary>
    /// Lets the one-time work at the top of the success and failure screens run once, since OnGUI
    /// is called several times per frame.
    /// </summary>
    private bool adstatus = true;
    /// <summary>
    /// Keeps Update from starting waitforSuccess more than once.
    /// </summary>
    private bool calledOnce = true;
	public static int KilledAnimals=0;
    public GameObject joystick,playerRadarScript;
	public string hint1,hint2,hint3,hint4,hint5,hint6;
    /// <summary>
    /// Selects which of hint1 to hint6 the pause and end screens show; any value other than 1 to 5
    /// falls through to hint6.
    /// </summary>
    public int hintno=1;
    public bool onceCall = false;

    public GameObject ReliveObj,AmmoObj,Loading,Heibao,ADVideo,AD,Tip;

	void Awake()
    {
		onceCall = false;
        // Random.Range with int bounds excludes the upper bound, so this yields 1 to 6.
        hintno=UnityEngine.Random.Range (1,7);
        adstatus = true;
        calledOnce = true;
        gamestart = true;
        gameover = false;
        // Restores normal time, because the pause menu leaves timeScale at 0 and that value
        // outlasts a scene reload.
        Time.timeScale = 1;
        pause = false;
        resume = true;
        missionfailed = false;
        missionSuccess = false;
    }
	void Start ()
	{
		// The ammo panel stays hidden until Update decides to show it.
		AmmoObj.SetActive(false);
		KilledAnimals=0;
		adstatus = true;
		gamestart = true;
		gameover = false;
		pause = false;
		resume=true;
		missionfailed = false;
		missionSuccess = false;
		Invoke("resetAdds", 2f);
    }
    void Update()
    {
		// Compares kills with the target that GameController computes in its Start. For example, a
		// target of 9 fires on the ninth kill, and clearing calledOnce stops the coroutine from
		// starting again.
		if (calledOnce && KilledAnimals >= GameController.enemiesShouldDie) {
			StartCoroutine(waitforSuccess());
			calledOnce = false;
		}
		// Runs once both the magazine and the reserve are empty and the ammo gate is open.
		if (magzenebullets == 0 && totalbullets == 0 && showammoobj == false) {

			// Only the first field of the SDK reply is used. "1" or "3" shows the ammo panel; "0"
			// or "2" triggers a second query, whose "2" or "3" shows the panel and whose "1" makes
			// a direct SDK call instead.
			var str = UnityCallSDK.U3dCallSDKReturnString ("52", "52").Split (',');
			if (str [0] == "1" || str [0] == "3") {
				AmmoObj.SetActive(true);
			}
			if (str [0] == "0" || str [0] == "2") {
				var str2 = UnityCallSDK.U3dCallSDKReturnString ("2", "2").Split (',');
				if (str2 [0] == "2" || str2 [0] == "3") {
					AmmoObj.SetActive(true);
				}
				if (str2 [0] == "1") 
				{
					UnityCallSDK.U3dCallSDK ("2", "2");
				}
			}
			// Closes the gate so this block does not repeat every frame.
			showammoobj=true;
		}
        // Runs the relive flow once. Setting missionfailed true at the end stops this block, and
        // because missionrelive is still set, it also keeps the failure screen in OnGUI from
        // drawing while the relive panel is up.
        if(missionrelive == true && missionfailed == false)
        {
            joystick.SetActive(false);
			ReliveObj.SetActive(true);
			// First field "1" shows ADVideo and "3" shows Heibao. "0" or "2" defers to a second
			// query, where "2" or "3" shows Heibao and "1" shows AD; any other value leaves all
			// three as they were.
			var str3 = UnityCallSDK.U3dCallSDKReturnString ("53", "53").Split (',');
			if (str3 [0] == "1") 
			{
				ADVideo.SetActive (true);
				Heibao.SetActive (false);
				AD.SetActive (false);
			}
			else if (str3 [0] == "3") 
			{
				Heibao.SetActive (true);
				AD.SetActive (false);
				ADVideo.SetActive (false);
			}
			else if (str3 [0] == "0" || str3 [0] == "2") 
			{
				var str2 = UnityCallSDK.U3dCallSDKReturnString ("3", "3").Split (',');
				if (str2 [0] == "2" || str2 [0] == "3") 
				{
					ADVideo.SetActive (false);
					Heibao.SetActive (true);
					AD.SetActive (false);
				}
				if (str2 [0] == "1") 
				{
					ADVideo.SetActive (false);
					Heibao.SetActive (false);
					AD.SetActive (true);
				}
			}
            missionfailed = true;
        }
    }

	/// <summary>
	/// Waits one second of scaled time after the target is reached, then hides the HUD by clearing
	/// resume and raises missionSuccess so OnGUI draws the success screen.
	/// </summary>
	IEnumerator waitforSuccess() {
		yield return new WaitForSeconds(1);
		resume = false;

		var str = UnityCallSDK.U3dCallSDKReturnString ("114", "114").Split (',');
		if (str [0] == "1" || str [0] == "3") 
		{
			UnityCallSDK.U3dCallSDK ("114", "114");
		}
		missionSuccess = true;
		// Zeroing DeadEnemies here keeps the next level's target in GameController from being
		// reduced, which is why the success screen's Home button does not need to reset it.
		UnityCallSDK.DeadEnemies = 0;
		// Clears any failure so the failure screen does not draw on top of the success screen.
		missionfailed = false;
	}

	void resetAdds ()
	{
		onceCall = true;
	}
    void OnGUI()
    {
        // Screen.width is an int but originalWidth is a float, so the division is fractional. A
        // 2048 by 1456 screen gives a scale of (2, 2), so a rect at x 924 with width 100 is drawn
        // at x 1848 with width 200.
        scale.x = Screen.width / originalWidth; // calculate hor scale
        scale.y = Screen.height / originalHeight; // calculate vert scale
        scale.z = 1;
        var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

		if (health <= 1 && health != 100 && onceCall == true) {
			onceCall = false;
		}
		// HUD: kill counter against the target, health readout, ammo readout and a pause button.
		if (resume) {
			joystick.SetActive(true);
			GUI.DrawTexture(new Rect(originalWidth - 310, 100,202, 82),counterbg);   
			GUI.Label(new Rect (originalWidth - 228, 106, 200, 82),KilledAnimals.ToString(), textstyle);    
			GUI.Label(new Rect (originalWidth - 200, 106, 200, 82)," / "+ GameController.enemiesShouldDie.ToString(), textstyle);    

			GUI.DrawTexture(new Rect(originalWidth/2 - 113, originalHeight - 95,226 , 84),healthbg);   
			GUI.Label(new Rect (originalWidth/2 - 40, originalHeight - 90,100 , 84),"100 / "+ health.ToString(), textstyle);    

				GUI.DrawTexture(new Rect(originalWidth - 140, originalHeight/2 - 22,22 , 43),ammobg);
				GUI.Label(new Rect (originalWidth - 110, originalHeight/2 - 15,100 , 50), magzenebullets.ToString()+" / "+ totalbullets.ToString(), bulletstyle);    

			// The pause button is hidden once the mission has failed. Pressing it freezes time and
			// switches to the pause menu on the next OnGUI pass.
			if (!missionfailed && GUI.Button(new Rect(originalWidth - 100, 100, 100, 82), string.Empty, pausebtnstyle))
			{
				joystick.SetActive(false);
				gameover = true;
				Time.timeScale = 0.0f;
				resume = false;
				pause = true;
				var str = UnityCallSDK.U3dCallSDKReturnString ("105", "105").Split (',');
				if (str [0] == "1" || str [0] == "3") 
				{
					UnityCallSDK.U3dCallSDK ("105", "105");
				}
			}
		}
		// The pause, success and failure screens below are reachable only while the HUD is hidden.
		if  (!resume){
			if(pause)
			{
				GUI.DrawTexture (new Rect (0, 0, originalWidth, originalHeight), BG);
				GUI.Label (new Rect (90, originalHeight/2-265, 300, 100), "Game Paused",titlestyle);
				// hint3 is drawn 10 units further left than the other hints.
				if(hintno==1)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint1,textstyle);
				}
				else if(hintno==2)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint2,textstyle);
				}
				else if(hintno==3)
				{
					GUI.Label (new Rect (originalWidth/2-10, originalHeight/2-60, 300, 100), hint3,textstyle);
				}
				else if(hintno==4)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint4,textstyle);
				}
				else if(hintno==5)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint5,textstyle);
				}
				else
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint6,textstyle);
				}
				// Undoes the pause: time runs again and the HUD returns.
				if (GUI.Button (new Rect (80, originalHeight/2-110, 274, 80), string.Empty, resumestyle)) {
					gameover = false;
					Time.timeScale = 1;
					resume = true;
					pause = false;
				}
				// On "1" or "3", the SDK is asked to call RestartGame while the Loading panel
				// shows. Otherwise the scene reloads at once with DeadEnemies cleared, so the
				// enemy target is recomputed in full.
				if (GUI.Button (new Rect (80, originalHeight/2-10, 274, 80), string.Empty, retrystyle)) {

					var str = UnityCallSDK.U3dCallSDKReturnString ("113", "113").Split (',');
					if (str [0] == "1" || str [0] == "3") 
					{
						pause=false;
						Loading.SetActive (true);
						UnityCallSDK.Instance.CallU3d3Sdk (RestartGame, "113");
						// RestartGame is both the SDK callback and a 10-second fallback. Invoke
						// uses scaled time, so timeScale is restored first.
						Time.timeScale = 1;
						Invoke("RestartGame", 10f);
					} 
					else 
					{
						UnityCallSDK.DeadEnemies = 0;
						gamestart = true;
						Time.timeScale = 1;
						Application.LoadLevel (Application.loadedLevel);
					}
				}
				if (GUI.Button (new Rect (80, originalHeight/2+90, 274, 80), string.Empty, homestyle)) {
					 UnityCallSDK.DeadEnemies = 0;
					gamestart = true;
					Time.timeScale = 1;
					// Radar markers are destroyed before the Menu scene loads.
					Radar radar = playerRadarScript.GetComponent<Radar>();
					radar.DestroypreviousRadarPrefabs();
					Application.LoadLevel ("Menu");
				}
			}
			if (missionSuccess) {
				gameover = true;
				// One-time block that records level progress and picks a fresh hint; clearing
				// adstatus keeps it from running on later OnGUI calls.
				if (adstatus) {
					joystick.SetActive(false);
					// GamePlay1 advances campaign1Completed whenever currentLevel is at or above
					// it. For example, level 4 with 4 completed makes it 5, while replaying level
					// 2 leaves it unchanged. GamePlay2 to GamePlay5 advance only on an exact
					// match.
					if (Application.loadedLevelName == "GamePlay1") 
					{
						if (PlayerPrefs.GetInt ("currentLevel") > PlayerPrefs.GetInt ("campaign1Completed") || PlayerPrefs.GetInt ("currentLevel") == PlayerPrefs.GetInt ("campaign1Completed")) 
						{
							PlayerPrefs.SetInt("campaign1Completed", PlayerPrefs.GetInt ("campaign1Completed")+1);
						}
					}
					else if (Application.loadedLevelName == "GamePlay2") 
					{
						if (PlayerPrefs.GetInt ("currentLevel") == PlayerPrefs.GetInt ("campaign2Completed")) 
						{
							PlayerPrefs.SetInt("campaign2Completed", PlayerPrefs.GetInt ("campaign2Completed")+1);
						}
					}
					else if (Application.loadedLevelName == "GamePlay3") 
					{
						if (PlayerPrefs.GetInt ("currentLevel") == PlayerPrefs.GetInt ("campaign3Completed")) 
						{
							PlayerPrefs.SetInt("campaign3Completed", PlayerPrefs.GetInt ("campaign3Completed")+1);
						}
					}
					else if (Application.loadedLevelName == "GamePlay4") 
					{
						if (PlayerPrefs.GetInt ("currentLevel") == PlayerPrefs.GetInt ("campaign4Completed")) 
						{
							PlayerPrefs.SetInt("campaign4Completed", PlayerPrefs.GetInt ("campaign4Completed")+1);
						}
					}
					else if (Application.loadedLevelName == "GamePlay5") 
					{
						if (PlayerPrefs.GetInt ("currentLevel") == PlayerPrefs.GetInt ("campaign5Completed")) 
						{
							PlayerPrefs.SetInt("campaign5Completed", PlayerPrefs.GetInt ("campaign5Completed")+1);
						}
					}

                    hintno=UnityEngine.Random.Range (1,7);
					adstatus = false;
                }
                GUI.DrawTexture (new Rect (0, 0, originalWidth, originalHeight), BG);
				GUI.Label (new Rect (65, originalHeight/2-265, 300, 100), "Mission Success",titlestyle);
				if(hintno==1)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint1,textstyle);
				}
				else if(hintno==2)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint2,textstyle);
				}
				else if(hintno==3)
				{
					GUI.Label (new Rect (originalWidth/2-10, originalHeight/2-60, 300, 100), hint3,textstyle);
				}
				else if(hintno==4)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint4,textstyle);
				}
				else if(hintno==5)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint5,textstyle);
				}
				else
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint6,textstyle);
				}
				// The Next button is laid out only while currentLevel is 19 or less, because the
				// level check comes first in the &&.
				if (PlayerPrefs.GetInt ("currentLevel") <= 19 && GUI.Button (new Rect (80, originalHeight/2-110, 274, 80), string.Empty, nextstyle)) {
					// Uses the same SDK-or-direct split as Retry, but ends in NextLevelGame.
					// missionSuccess is cleared at once so this screen stops drawing while Loading
					// waits.
					var str = UnityCallSDK.U3dCallSDKReturnString ("113", "113").Split (',');
					if (str [0] == "1" || str [0] == "3") 
					{
						missionSuccess=false;
						Loading.SetActive (true);
						UnityCallSDK.Instance.CallU3d3Sdk (NextLevelGame, "113");
						Invoke("NextLevelGame", 10f);
					} 
					else
					{
						Time.timeScale = 1;
						gamestart = true;
						PlayerPrefs.SetInt("currentLevel", PlayerPrefs.GetInt ("currentLevel")+1);
						Application.LoadLevel (Application.loadedLevel);
					}
				}
				if (GUI.Button (new Rect (80, originalHeight/2-10, 274, 80), string.Empty, retrystyle)) {
					
					var str = UnityCallSDK.U3dCallSDKReturnString ("113", "113").Split (',');
					if (str [0] == "1" || str [0] == "3") 
					{
						missionSuccess=false;
						Loading.SetActive (true);
						UnityCallSDK.Instance.CallU3d3Sdk (RestartGame, "113");
						Invoke("RestartGame", 10f);
					} 
					else 
					{
						UnityCallSDK.DeadEnemies = 0;
						gamestart = true;
						Time.timeScale = 1;
						Application.LoadLevel (Application.loadedLevel);
					}
				}
				if (GUI.Button (new Rect (80, originalHeight/2+90, 274, 80), string.Empty, homestyle)) {
					gamestart = true;
					Time.timeScale = 1;
					Radar radar = playerRadarScript.GetComponent<Radar>();
					radar.DestroypreviousRadarPrefabs();
					Application.LoadLevel ("Menu");
				}
			}
			// Failure screen; it draws only when missionrelive is false.
			if (missionfailed && missionrelive == false) {
				gameover = true;
				if (adstatus) {
					
					// The SDK query and call happen once per failure, inside the adstatus block.
					var str = UnityCallSDK.U3dCallSDKReturnString ("131", "131").Split (',');
					if (str [0] == "1" || str [0] == "3") 
					{
						UnityCallSDK.U3dCallSDK ("131", "131");
					}
					joystick.SetActive(false);
                    hintno=UnityEngine.Random.Range (1,7);
					adstatus = false;
				}
				GUI.DrawTexture (new Rect (0, 0, originalWidth, originalHeight), BG);
				GUI.Label (new Rect (100, originalHeight/2-265, 300, 100), "游戏失败",titlestyle);
				if(hintno==1)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint1,textstyle);
				}
				else if(hintno==2)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint2,textstyle);
				}
				else if(hintno==3)
				{
					GUI.Label (new Rect (originalWidth/2-10, originalHeight/2-60, 300, 100), hint3,textstyle);
				}
				else if(hintno==4)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint4,textstyle);
				}
				else if(hintno==5)
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint5,textstyle);
				}
				else
				{
					GUI.Label (new Rect (originalWidth/2, originalHeight/2-60, 300, 100), hint6,textstyle);
				}
				// With only Retry and Home on this screen, the two buttons sit 60 units either
				// side of centre.
				if (GUI.Button (new Rect (80, originalHeight/2-60, 274, 80), string.Empty, retrystyle)) {

					var str = UnityCallSDK.U3dCallSDKReturnString ("113", "113").Split (',');
					if (str [0] == "1" || str [0] == "3") 
					{
						missionfailed=false;
						Loading.SetActive (true);
						UnityCallSDK.Instance.CallU3d2Sdk (RestartGame, "113");
						Time.timeScale = 1;
						Invoke("RestartGame", 10f);
					} 
					else 
					{
						UnityCallSDK.DeadEnemies = 0;
						gamestart = true;
						Time.timeScale = 1;
						Application.LoadLevel (Application.loadedLevel);
					}
				}
				if (GUI.Button (new Rect (80, originalHeight/2+60, 274, 80), string.Empty, homestyle)) {
					UnityCallSDK.DeadEnemies = 0;
					gamestart = true;
					Time.timeScale = 1;
					Radar radar = playerRadarScript.GetComponent<Radar>();
					radar.DestroypreviousRadarPrefabs();
					Application.LoadLevel ("Menu");
				}
			}
		}
        GUI.matrix = svMat; // restore matrix
    }
	/// <summary>
	/// Reloads the current scene with a fresh enemy count. The SDK receives it as a callback, and
	/// Invoke also schedules it as a ten-second fallback.
	/// </summary>
	public void RestartGame()
	{
        UnityCallSDK.DeadEnemies = 0;
		gamestart = true;
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}
	/// <summary>
	/// Advances currentLevel by one and reloads the same scene, so GameController.Start rebuilds
	/// the level from the new value.
	/// </summary>
	public void NextLevelGame()
	{
		Time.timeScale = 1;
		gamestart = true;
		PlayerPrefs.SetInt("currentLevel", PlayerPrefs.GetInt ("currentLevel")+1);
		Application.LoadLevel (Application.loadedLevel);
	}
	/// <summary>
	/// Makes the same state changes as the HUD pause button, but without the SDK query.
	/// </summary>
	public void PauseGame()
	{
		joystick.SetActive(false);
		gameover = true;
		Time.timeScale = 0.0f;
		resume = false;
		pause = true;
	}

}
