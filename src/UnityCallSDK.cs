/*
 * Bridges the game to a native Android plugin class through static calls on an AndroidJavaClass,
 * and reacts to string messages the native side sends back. Outgoing helpers pack up to two
 * arguments into strings and call one of four static Java methods; two of those methods return a
 * string that is read as comma-separated fields. Incoming text arrives through SDKCallU3D and
 * ThreadGetState, which set the static banner and ad50 timers, flags and ids. Once SDKCallU3D
 * receives "801", finishInitialize becomes true and Update starts the repeating calls driven by
 * those timers. One instance survives scene loads, and later duplicates remove themselves.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;

/// <summary>
/// Persistent singleton component. Its public callback methods take a single string, and Awake
/// renames the GameObject to "UnityCallSDK" so it has that fixed name in every scene.
/// </summary>
public class UnityCallSDK : MonoBehaviour
{
	//渠道名称 渠道获取：GetCompanyName
	public string companyName=string.Empty;
	public static float timer;
	public float time;
	public bool getTime;

    /// <summary>
    /// Set by the first Awake and never cleared, so it holds the first instance for the whole
    /// session.
    /// </summary>
    public static UnityCallSDK Instance;
    /// <summary>
    /// Grows by GUI_Controller.KilledAnimals on each relive ("3" or "53"), so kills from before the
    /// level reload are kept.
    /// </summary>
    public static int DeadEnemies;                     
    public static string loadlevel;
    public static string channel;
    public static int ReliveNum;

    /// <summary>
    /// Read in SDKCallU3D for "115": only 52 or 53 make it run the close-UI callback, and it is
    /// then reset to 0.
    /// </summary>
    public static int adid;
    public static bool banner30 = true;
    public static bool banner60;
    /// <summary>
    /// Id used for every banner call. During "801" each active id among 104, 126, 128 and 129
    /// overwrites it in that order, so the last active one wins.
    /// </summary>
    public static string bannerid;
    public float bannerTime30;
    public float bannerTimer30;
    public float bannerTime60;
    public float bannerTimer60;
    public static bool refreshbanner = false;
    private JsonData jd;
    public static bool finishInitialize = false;
    public int levelindex;
    private float ADTimer;
    public bool SetTimer;

    public float ad50time;
    public bool ad50bool;
    public int ad50timer;
    public static bool starttimer = true;

    public string return_Id;
    public string return_State;
    public string return_Time;
    public string return_Act;

    /// <summary>
    /// Created lazily by the first helper that needs it and then shared by all four call helpers.
    /// </summary>
    static AndroidJavaClass U3dPlugin;
    private const string SDK_JAVA_CLASS = "com.xstargame.sdk.U3dPlugin";
    void Awake()
    {
        // Destroy(this) removes only this component, not its GameObject, and the return keeps the
        // duplicate from replacing Instance.
        if (Instance != null)
        {

            Destroy(this);
            return;
        }

        Instance = this;
        // Keeps the object across scene loads, which the "801" handler needs because it loads
        // "Menu" right after setting the timers.
        DontDestroyOnLoad(gameObject);
        gameObject.name = "UnityCallSDK";

    } 
 
    void Start()
    {
        // Reads the stored relive count, defaulting to 0 when the "relive" key has never been
        // saved.
        ReliveNum = PlayerPrefs.GetInt("relive", 0); 
     
    }
    void Update()
    {
        // All timer logic waits until the "801" reply has set the intervals and ids.
        if(finishInitialize)   
        {
            // Uses scaled deltaTime and skips frames where timeScale is 0, so this timer stops
            // while the game is paused.
            if(ad50bool&&Time.timeScale!=0)
            {
                ad50time+=Time.deltaTime;
                if(ad50time>=ad50timer)
                {
                    // The timer resets only when getAndRe returns the same id. Otherwise it stays
                    // past the limit and the call is tried again every frame until it does.
                    if(U3dCallSDKReturnid("106", "106")=="106")
                    {
                        ad50time=0;
                    }
                }
            }
            // Banner timers use unscaledDeltaTime, so they keep counting while paused. If
            // bannerTime30 is 0, this timer never runs.
            if(banner30 && bannerTime30 >0)
            {
                bannerTimer30 += Time.unscaledDeltaTime;
                if (bannerTimer30 >= bannerTime30)
                {
                    if(U3dCallSDKReturnid(bannerid,bannerid)==bannerid)
                    {
                        bannerTimer30 = 0;
                    }
                    
                }
            }
            // Entered after message "150". It fires once when bannerTime60 is reached, then hands
            // control back to the banner30 loop.
            if(banner60 &&bannerTime60 >0)
            {
                bannerTimer60 += Time.unscaledDeltaTime;
                if (bannerTimer60 >= bannerTime60)
                {
                    U3dCallSDK(bannerid, bannerid);
                    bannerTimer60 = 0;
                    banner30=true;
                    banner60=false;
                }
            }
         
        }                  
    }
    //转化数据
    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        try
        {
            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.xstargame.sdk.U3dPlugin");
                return;
            }

            string param = "strNull";
            string param2 = "strNull";
            if (obj != null && obj.Length == 1)
                param = obj[0].ToString();
            else if (obj != null && obj.Length == 2)
            {
                param = obj[0].ToString();
                param2 = obj[1].ToString();
            }
            U3dPlugin.CallStatic("U3dCallIOS", funcName, param, param2);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }
    //初始化InitCallBack
    public static void U3dInitCallSDK(string funcName, params object[] obj)
    {
        try
        {
            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.xstargame.sdk.U3dPlugin");
                return;
            }

            string param = "strNull";
            string param2 = "strNull";
            if (obj != null && obj.Length == 1)
                param = obj[0].ToString();
            else if (obj != null && obj.Length == 2)
            {
                param = obj[0].ToString();
                param2 = obj[1].ToString();
            }
            U3dPlugin.CallStatic("U3dInitCallBack", funcName, param, param2);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }
    /// <summary>
    /// Stored by CallU3d2Sdk or CallU3d3Sdk and invoked later by SDKCallU3D for "52", "53", "113"
    /// and, in some cases, "115". Those messages need one of these two methods to have run first.
    /// </summary>
    private Action _closeUI;
    //调用SDK 传入参数
    public void CallU3d2Sdk(Action closeUI, string funcName)
    {
        _closeUI = closeUI;
        U3dCallSDK(funcName, funcName);
    }
    //调用SDK
    public void CallU3d3Sdk(Action closeUI, string funcName)
    {
        _closeUI = closeUI;
        U3dCallSDK(funcName, funcName);
    }
    //显示广告
    public static void U3dCallSDKForAD(string funcName)
    {
        if (U3dCallSDKReturnString(funcName, funcName).Split(',')[0] == "1" || U3dCallSDKReturnString(funcName, funcName).Split(',')[0] == "3")
            U3dCallSDK(funcName, funcName);
    }

    public void GetCompanyName(string _companyName)
    {
        this.companyName = _companyName;
    }

    public void GetChannel(string _channel)
    {
        channel = _channel;
    }

    //有返回值
    public static string U3dCallSDKReturnString(string funcName, params object[] obj)
    {
        try
        {
			Debug.Log (funcName);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            string param = "strNull";
            string param2 = "strNull";
            if (obj != null && obj.Length == 1)
                param = obj[0].ToString();
            else if (obj != null && obj.Length == 2)
            {
                param = obj[0].ToString();
                param2 = obj[1].ToString();
            }
            return U3dPlugin.CallStatic<string>("U3dCallIOSBackString", funcName, param, param2);
        }
        catch (Exception)
        {
            Debug.Log("not find func");
            return string.Empty;
        }
    }

    /// <summary>
    /// Parses a JSON message that needs the keys id, state, timeInterval and act, and reacts
    /// according to id.
    /// </summary>
    public void ThreadGetState(string message)
    {
        jd = JsonMapper.ToObject(message);
        return_Id = jd["id"].ToString();
        return_State = jd["state"].ToString();
        return_Time = jd["timeInterval"].ToString();
        return_Act = jd["act"].ToString();
        switch (return_Id)
        {
            // When the state is "1" or "3", the call is sent. ad50time is reset either way, so the
            // ad50 countdown in Update starts over.
            case "106":
                if (return_State == "1" || return_State == "3")
                {
                    U3dCallSDK("106", "106");
                    ad50time=0;               
                }
                else
                {
                    ad50time=0;
                }
                break;
            // Cases 104, 126, 128 and 129 behave the same. The call uses the current bannerid, not
            // return_Id. A positive timeInterval replaces bannerTime30, and "0" keeps the old
            // interval.
            case "104":
                if (return_State == "1" || return_State == "3")
                {
                    U3dCallSDK(bannerid, bannerid);
                    bannerTimer30 = 0;
                    if(float.Parse(return_Time)>0)
                    {
                        bannerTime30=float.Parse(return_Time);
                    }
                }
                break;
            case "126":
                if (return_State == "1" || return_State == "3")
                {
                    U3dCallSDK(bannerid, bannerid);
                    bannerTimer30 = 0;
                    if(float.Parse(return_Time)>0)
                    {
                        bannerTime30=float.Parse(return_Time);
                    }
                }
                break;
            case "128":
                if (return_State == "1" || return_State == "3")
                {
                    U3dCallSDK(bannerid, bannerid);
                    bannerTimer30 = 0;
                    if(float.Parse(return_Time)>0)
                    {
                        bannerTime30=float.Parse(return_Time);
                    }
                }
                break;
            case "129":
                if (return_State == "1" || return_State == "3")
                {
                    U3dCallSDK(bannerid, bannerid);
                    bannerTimer30 = 0;
                    if(float.Parse(return_Time)>0)
                    {
                        bannerTime30=float.Parse(return_Time);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same packing as U3dCallSDK, but it calls getAndRe and returns its string. Update compares
    /// that string to the id it sent to decide whether to reset a timer. Any exception returns an
    /// empty string.
    /// </summary>
    public static string U3dCallSDKReturnid(string funcName, params object[] obj)
    {
        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            string param = "strNull";
            string param2 = "strNull";
            if (obj != null && obj.Length == 1)
                param = obj[0].ToString();
            else if (obj != null && obj.Length == 2)
            {
                param = obj[0].ToString();
                param2 = obj[1].ToString();
            }
            return U3dPlugin.CallStatic<string>("getAndRe", funcName, param, param2);
        }
        catch (Exception)
        {
            Debug.Log("not find func");
            return string.Empty;
        }
    }
    //主线程访问
    public void SDKCallU3D(string s)
    {  
        switch (s)
        {              
            case "1":
                // Saves 16 under campaign1Completed, then hides the unlock object on
                // MenuController and refreshes the campaign view. This needs the MenuController
                // object, so it only works in a scene that has it.
                PlayerPrefs.SetInt ("campaign1Completed", 16);
                GameObject.Find ("MenuController").GetComponent<MenuController1> ().Unlocklevel.SetActive (false);
                GameObject.Find ("MenuController").GetComponent<MenuController1> ().compaign1.GetComponent<Campaign1_Unlock> ().Refresh ();
                break;
            // Relive with an immediate reload. Kills are added to DeadEnemies before the reload,
            // and the flags let the level start in a playing state.
            case "3":
                GameObject.Find("Relive").SetActive(false);
                DeadEnemies += GUI_Controller.KilledAnimals;
                GUI_Controller.missionrelive = false;
                GUI_Controller.missionfailed = false;
                GUI_Controller.gamestart = true;
                Time.timeScale = 1;
                Application.LoadLevel(Application.loadedLevel);
                break;
            // Restarts time, then refills every child weapon under "!!!FPS Weapons" to 120 ammo
            // and 30 in the magazine, and hides the Ammo prompt. Nothing happens when the weapons
            // root is missing.
            case "2":
                //关闭广告
                Time.timeScale = 1;
                if (GameObject.Find("!!!FPS Weapons"))
                {
                    foreach (Transform child in GameObject.Find("!!!FPS Weapons").transform)
                    {
                        child.GetComponent<WeaponBehavior>().ammo = 120;
                        child.GetComponent<WeaponBehavior>().bulletsLeft = 30;
                        GUI_Controller.magzenebullets = 30;
                        GUI_Controller.totalbullets = 120;

                    }
                    GameObject.Find("Ammo").transform.gameObject.SetActive(false);
                    GUI_Controller.showammoobj = false;
                }
                break;
            // Same as "3", except it runs the stored callback first and delays the reload 2
            // seconds through GiveRelive. A "113" in between cancels that delayed reload.
            case "53":
                _closeUI();
                GameObject.Find("Relive").SetActive(false);
                DeadEnemies += GUI_Controller.KilledAnimals;
                GUI_Controller.missionrelive = false;
                GUI_Controller.missionfailed = false;
                GUI_Controller.gamestart = true;
                Time.timeScale = 1;
                Invoke("GiveRelive", 2);
                break;
            // Same ammo refill as "2", with the stored callback run first.
            case "52":
                _closeUI();
                //关闭广告
                Time.timeScale = 1;
                if (GameObject.Find("!!!FPS Weapons"))
                {
                    foreach (Transform child in GameObject.Find("!!!FPS Weapons").transform)
                    {
                        child.GetComponent<WeaponBehavior>().ammo = 120;
                        child.GetComponent<WeaponBehavior>().bulletsLeft = 30;
                        GUI_Controller.magzenebullets = 30;
                        GUI_Controller.totalbullets = 120;

                    }
                    GameObject.Find("Ammo").transform.gameObject.SetActive(false);
                    GUI_Controller.showammoobj = false;
                }
                break;
            case "113":
                // CancelInvoke stops any pending GiveRelive started by "53".
                CancelInvoke();
                _closeUI();
                break;
            // Init reply. For each id, the status reply must have at least four comma-separated
            // fields. For example, "1,30,x,60" gives bannerTime30 = 30 and bannerTime60 = 60. A
            // field-1 value of 0 turns off banner30 instead.
            case "801":
                if (UnityCallSDK.U3dCallSDKReturnString("104", "104").Split(',')[0] == "1" || UnityCallSDK.U3dCallSDKReturnString("104", "104").Split(',')[0] == "3")
                {
                    bannerid = "104";
                    if(float.Parse( UnityCallSDK.U3dCallSDKReturnString("104", "104").Split(',')[1])>0)
                    {
                        bannerTime30=float.Parse( UnityCallSDK.U3dCallSDKReturnString("104", "104").Split(',')[1]);
                    }
                    else
                    {
                        banner30=false;
                    }
                    bannerTime60=float.Parse( UnityCallSDK.U3dCallSDKReturnString("104", "104").Split(',')[3]);
                }
                if (UnityCallSDK.U3dCallSDKReturnString("126", "126").Split(',')[0] == "1" || UnityCallSDK.U3dCallSDKReturnString("126", "126").Split(',')[0] == "3")
                {
                    bannerid = "126";
                    if(float.Parse( UnityCallSDK.U3dCallSDKReturnString("126", "126").Split(',')[1])>0)
                    {
                        bannerTime30=float.Parse( UnityCallSDK.U3dCallSDKReturnString("126", "126").Split(',')[1]);
                    }
                    else
                    {
                        banner30=false;
                    }
                    bannerTime60=float.Parse( UnityCallSDK.U3dCallSDKReturnString("126", "126").Split(',')[3]);
                }
                if (UnityCallSDK.U3dCallSDKReturnString("128", "128").Split(',')[0] == "1" || UnityCallSDK.U3dCallSDKReturnString("128", "128").Split(',')[0] == "3")
                {
                    bannerid = "128";
                    if(float.Parse( UnityCallSDK.U3dCallSDKReturnString("128", "128").Split(',')[1])>0)
                    {
                        bannerTime30=float.Parse( UnityCallSDK.U3dCallSDKReturnString("128", "128").Split(',')[1]);
                    }
                    else
                    {
                        banner30=false;
                    }
                    bannerTime60=float.Parse( UnityCallSDK.U3dCallSDKReturnString("128", "128").Split(',')[3]);
                }
                if (UnityCallSDK.U3dCallSDKReturnString("129", "129").Split(',')[0] == "1" || UnityCallSDK.U3dCallSDKReturnString("129", "129").Split(',')[0] == "3")
                {
                    bannerid = "129";
                    if(float.Parse( UnityCallSDK.U3dCallSDKReturnString("129", "129").Split(',')[1])>0)
                    {
                        bannerTime30=float.Parse( UnityCallSDK.U3dCallSDKReturnString("129", "129").Split(',')[1]);
                    }
                    else
                    {
                        banner30=false;
                    }
                    bannerTime60=float.Parse( UnityCallSDK.U3dCallSDKReturnString("129", "129").Split(',')[3]);
                }

                // The first field "1" or "3" turns on ad50. A second field of "0" means 50
                // seconds, and any other value is parsed, for example "3,45" gives 45. Any other
                // first field turns it off.
                string[] _ad50 = UnityCallSDK.U3dCallSDKReturnString("106", "106").Split(',');
                if (_ad50[0] == "1" || _ad50[0] == "3")
                {
                    ad50bool=true;
                    if(_ad50[1]=="0")
                    {
                        ad50timer=50;
                    }
                    else
                    {
                        ad50timer=int.Parse(_ad50[1]);
                    }
                }
                else{
                    ad50bool=false;
                }

                UnityCallSDK.U3dCallSDKForAD("103");
                // Set only after all intervals are in place, so Update never runs with partial
                // settings.
                finishInitialize = true;
                UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
                break;
            case "802":
                SceneManager.LoadScene("Menu");
                break;
            // Pauses only outside the Menu scene.
            case "152":
                if(Application.loadedLevelName!="Menu")
                {
                    Time.timeScale = 0;
                }
                break;
            case "153":
                // Resumes only outside Menu and only when the game's own pause flag is off, so a
                // player pause stays in effect.
                if(Application.loadedLevelName!="Menu" && GUI_Controller.pause==false)
                {
                    Time.timeScale = 1;
                }
                break;
            default:
                break;
        }
        if (s == "102")
        {
            // Unlike the other checks, here a first field of "0" or "1" triggers the 109 call.
            string[] _gift = UnityCallSDK.U3dCallSDKReturnString("109", "109").Split(',');
            if(_gift[0]=="0" || _gift[0]=="1")
            {
                UnityCallSDK.U3dCallSDK("109","109");
            }
        }
        if (s == "115")
        {    
            // Only ad ids 52 and 53 use the stored callback. adid is reset so a repeated "115"
            // does not run it again. Time is resumed in every case.
            if(UnityCallSDK.adid == 53 || UnityCallSDK.adid==52)
            {
                _closeUI();
                UnityCallSDK.adid = 0;
            }
           
            Time.timeScale = 1;

        }
        if(s=="150")
        {
            // Switches to the banner60 mode that Update handles, and resets the banner30 count so
            // it starts from zero when that mode comes back.
            banner60=true;
            banner30=false;
            bannerTimer30=0;
        }
		// Outside the Menu scene, this needs an object named "Controller" with a GUI_Controller.
		if (s == "151" && Application.loadedLevelName != "Menu")
        {
			GameObject.Find ("Controller").GetComponent<GUI_Controller> ().PauseGame ();
        }
    }

	/// <summary>
	/// Target of the delayed Invoke from "53". It reloads the current level by index.
	/// </summary>
	public void GiveRelive(){
		Application.LoadLevel (Application.loadedLevel);
	}
}
