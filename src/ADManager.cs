/*
 * Bridges game code to the Android side and to an in-scene rewarded-video component, and grants
 * bundles of goods into PlayerPrefs. Ad, quit and payment requests become static Java calls on the
 * current activity's class, while rewarded video goes to a UnityAdsExample component found by
 * name. Callers of shiping and bill pass a UnityAction that is held in a field until shipinCB or
 * billAndroidCB runs; that method invokes it once and clears it. budan maps an index string to a
 * fixed set of coins, items and unlock flags and writes them straight into PlayerPrefs. The static
 * query helpers refresh the cached activity through GetSdk before each Java call and return fixed
 * answers off Android.
 */
using System.Collections.Generic;
using UnityEngine;

public class ADManager : MonoBehaviour {


    /// <summary>
    /// Cached current activity, filled by GetSdk. The static helpers read it right after calling
    /// GetSdk, so it stays null off Android or if the lookup threw.
    /// </summary>
    static AndroidJavaObject currActivity;
    /// <summary>
    /// Singleton set by the first instance to wake; other scripts reach the instance methods
    /// through it.
    /// </summary>
    public static ADManager _ADManager;

    /// <summary>
    /// Pending completion action for shiping. Only one is held, so a second shiping before shipinCB
    /// replaces the first.
    /// </summary>
    UnityEngine.Events.UnityAction _eventCB;
    /// <summary>
    /// Pending action for the current bill request, invoked and cleared by billAndroidCB.
    /// </summary>
    UnityEngine.Events.UnityAction _billCB;
    static Dictionary<string, int> fe;
    /// <summary>
    /// Day position of the seven-step bundle in budan case "6", where -1 means no bundle is active.
    /// That case reloads it from "libaoBuyInd", so the field only carries the value within the
    /// case.
    /// </summary>
    int lqInd = -1;
    // Use this for initialization
    void Awake()
    {
        // The first instance becomes the singleton; later instances keep running, but nothing
        // reached through _ADManager refers to them.
        if (_ADManager == null)
            _ADManager = this;
        else
            return;

    }

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //--------------------------
    public void quitGame()
    {
        // The Java-forwarding methods look up currentActivity fresh instead of using currActivity,
        // so they do not depend on GetSdk having run. CallStatic on that object invokes a static
        // method of the activity's class.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("quit");
    }

    /// <summary>
    /// 插屏广告.
    /// </summary>
    public void chaping(int ind)
    {
        // Only the index crosses to Java; what it selects is decided there.
        Debug.Log("jj------ind" + ind);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("chaping", ind);
    }
    /// <summary>
    /// 视频广告.
    /// </summary>
    /// <param name="type">Type.</param>
    public void shipin(string type)
    {
        // Refreshes the cached activity, although the video itself is shown through the in-scene
        // component below.
        GetSdk();
        // Tries three host names in order, and the first match wins. If none exists or the host
        // lacks UnityAdsExample, the request is dropped without a log.
        GameObject adsObj = GameObject.Find("MM_manager");
        if (adsObj == null)
            adsObj = GameObject.Find("gamecore/GP_Manager");
        if (adsObj == null)
            adsObj = GameObject.Find("GP_Manager");
        if (!adsObj)
            return;

        UnityAdsExample adsExample = adsObj.GetComponent<UnityAdsExample>();
        if (!adsExample)
            return;


        // The type string is passed unchanged; Baoxiang, for example, sends "shiPinBaoXiang".
        adsExample.ShowRewardedAd(type);
    }

    /// <summary>
    /// 广告完成回调.
    /// </summary>
    public void videoAdSuccessCb()
    {
        // Uses the same three-name lookup as shipin, so completion reaches the same component as
        // long as the scene has not changed.
        GameObject adsObj = GameObject.Find("MM_manager");
        if (adsObj == null)
            adsObj = GameObject.Find("gamecore/GP_Manager");
        if (adsObj == null)
            adsObj = GameObject.Find("GP_Manager");

        if (!adsObj)
            return;

        UnityAdsExample adsExample = adsObj.GetComponent<UnityAdsExample>();
        if (!adsExample)
            return;
        adsExample.ONCompleteVedioAds();
    }

    /// <summary>
    /// 视频广告(盒子).
    /// </summary>
    /// <param name="e">回调函数.</param>
    public void shiping(UnityEngine.Events.UnityAction e)
    {
        // The callback is stored before the Java call starts, so it is in place whenever shipinCB
        // arrives.
        _eventCB = e;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("shiping");
    }
    /// <summary>
    /// 广告完成回调(盒子视频).
    /// </summary>
    public void shipinCB()
    {
        // Invoke-then-clear makes the callback fire at most once per shiping; a repeated shipinCB
        // with nothing pending does nothing.
        if (_eventCB != null)
        {
            _eventCB();
            _eventCB = null;
        }

    }

    /// <summary>
    /// 支付(购买).
    /// </summary>
    /// <param name="index">Index.</param>
    public void bill(int index,UnityEngine.Events.UnityAction e)
    {
        Debug.Log("bill" + e);
        // Replaces any earlier pending purchase callback.
        _billCB = e;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("bill", index);
    }
    /// <summary>
    /// 支付成功 回调.
    /// </summary>
    public void billAndroidCB()
    {
        Debug.Log("billAndroidCB");
        // The success popup shows on every billAndroidCB, even when no callback is pending.
        DXUIManager._DXUIManager.showGoumaichenggong();
        if (_billCB != null)
        {
            _billCB();
            _billCB = null;
        }
    }


    //
    public static void GetSdk()
    {

        // Off Android nothing is looked up, and unityClass and currActivity keep their current
        // values. A thrown lookup is logged and also leaves the old values.
        if (Application.platform == RuntimePlatform.Android)
        {

            try
            {
                unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        }
    }

    /// <summary>
    /// Returns true off Android. On Android it returns the Java result, or false if the call
    /// throws, which includes the case where currActivity is still null.
    /// </summary>
    public static bool GetOppoBtn(int a)
    {
        GetSdk();
        Debug.Log("zjz----------GetOppoBtn " + a);
        if (Application.platform == RuntimePlatform.Android)
            try
            {
                return currActivity.CallStatic<bool>("GetOppoBtn", a);
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        else
            return true;
        return false;
    }

    /// <summary>
    /// The Java bool result is discarded, and off Android the method does nothing.
    /// </summary>
    public static void ShowOppoUI(int a)
    {
        GetSdk();
        Debug.Log("zjz----------ShowOppoUI " + a);
        if (Application.platform == RuntimePlatform.Android)
            try
            {
                currActivity.CallStatic<bool>("ShowOppoUI", a);
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
    }
    /// <summary>
    /// Java class handle cached by GetSdk alongside currActivity.
    /// </summary>
    static AndroidJavaClass unityClass = null;
    /// <summary>
    /// Unlike GetOppoBtn, the fallback off Android is false, so the object Baoxiang toggles with
    /// GetAdFlag(13) stays hidden there.
    /// </summary>
    public static bool GetAdFlag(int a)
    {
        GetSdk();
        Debug.Log("zjz----------GetAdFlag " + a);
        if (Application.platform == RuntimePlatform.Android)
            try
            {
                return currActivity.CallStatic<bool>("GetAdFlag", a);
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        else
            return false;
        return false;
    }



    /// <summary>
    /// Any string not listed falls through the switch and changes nothing. Most cases reload the
    /// stored coin total before adding, so a stale PlayerPref.TotalDoller is not written back.
    /// </summary>
    public void budan(string index)
    {
        //盒子补单.
        Debug.Log("jj------budan");

        switch (index)
        {
            case "1":
                Debug.Log("jj------1");
                // Cases "1" to "3" add coins only and show the reward popup with the added amount;
                // the later cases update storage without it.
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 1000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                DXUIManager._DXUIManager.showGXHD(2, 1000,false);
                break;
            case "2":
                Debug.Log("jj------2");
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 5000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                DXUIManager._DXUIManager.showGXHD(2, 5000,false);
                break;
            case "3":
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 20000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                DXUIManager._DXUIManager.showGXHD(2, 20000,false);
                break;
            case "4":
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 2888;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                // Grenades live under the key spelled "TotalGarnade", and every grenade read and
                // write in these files uses that exact string.
                PlayerPref.TotalGrenade = PlayerPrefs.GetInt("TotalGarnade", 0);
                PlayerPref.TotalGrenade += 3;
                PlayerPrefs.SetInt("TotalGarnade", PlayerPref.TotalGrenade);
                PlayerPref.TotalArmor = PlayerPrefs.GetInt("TotalArmor", 0);
                PlayerPref.TotalArmor += 2;
                PlayerPrefs.SetInt("TotalArmor", PlayerPref.TotalArmor);
                break;
            case "5":
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 4800;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                PlayerPref.TotalGrenade = PlayerPrefs.GetInt("TotalGarnade", 0);
                PlayerPref.TotalGrenade += 5;
                PlayerPrefs.SetInt("TotalGarnade", PlayerPref.TotalGrenade);
                break;

            case "6":
                // Seven daily coin amounts, indexed by the stored day position lqInd.
                int[] jb = { 1000, 200, 300, 400, 500, 600, 700 };
                string mrid = System.DateTime.Now.ToString("yyyy-MM-dd");
                int year = System.DateTime.Now.Year;
                int month = System.DateTime.Now.Month;
                int day = System.DateTime.Now.Day;

                // "libaoBuyDay" marks an active bundle. Without it, this call starts one: lqInd
                // becomes 0 and the current year, month and day are stored, with no coins added
                // yet.
                if (PlayerPrefs.HasKey("libaoBuyDay"))
                {
                    lqInd = PlayerPrefs.GetInt("libaoBuyInd", 0);
                    // Adds to the in-memory total rather than reloading it from PlayerPrefs first.
                    // For example, a stored index of 2 adds jb[2] = 300 and advances the index to
                    // 3.
                    PlayerPref.TotalDoller += jb[lqInd];
                    PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                    // Marks today as claimed under "libao" plus the yyyy-MM-dd string; the claim
                    // button below stays hidden while this key exists.
                    PlayerPrefs.SetInt("libao" + mrid, 1);
                    lqInd++;
                    // After index 6 (700 coins) the bundle ends: lqInd becomes -1 and the bundle
                    // keys, including today's claim mark, are deleted.
                    if (lqInd >= 7)
                    {
                        lqInd = -1;
                        PlayerPrefs.DeleteKey("libaoBuyInd");
                        PlayerPrefs.DeleteKey("libaoBuyDay");
                        PlayerPrefs.DeleteKey("libaoBuyMonth");
                        PlayerPrefs.DeleteKey("libaoBuyYear");
                        PlayerPrefs.DeleteKey("libao" + mrid);
                    }

                }
                else
                {
                    lqInd = 0;

                    PlayerPrefs.SetInt("libaoBuyYear", year);
                    PlayerPrefs.SetInt("libaoBuyMonth", month);
                    PlayerPrefs.SetInt("libaoBuyDay", day);
                }
                // Written even after the reset, so "libaoBuyInd" then exists with -1. This is the
                // only case that calls Save.
                PlayerPrefs.SetInt("libaoBuyInd", lqInd);
                PlayerPrefs.Save();

                // Read back from storage so the panel shows exactly what was stored.
                lqInd = PlayerPrefs.GetInt("libaoBuyInd", -1);

                // Requires the Panel/libao/bg children under this object; if a path is missing,
                // Find returns null and .gameObject throws.
                GameObject li_day = transform.Find("Panel/libao/bg/day").gameObject;
                GameObject li_gold = transform.Find("Panel/libao/bg/gold").gameObject;

                GameObject buybtn = transform.Find("Panel/libao/bg/mai").gameObject;
                GameObject lingqubtn = transform.Find("Panel/libao/bg/ling").gameObject;
                // With no active bundle only the buy button shows. Otherwise the claim button
                // shows unless today's claim key exists.
                if (lqInd == -1)
                {
                    buybtn.SetActive(true);
                    lingqubtn.SetActive(false);
                }
                else
                {
                    buybtn.SetActive(false);
                    if (PlayerPrefs.HasKey("libao" + mrid))
                        lingqubtn.SetActive(false);
                    else
                        lingqubtn.SetActive(true);

                }




                // Only the day and gold children whose number equals lqInd stay visible; at -1 all
                // seven are hidden.
                for (int i = 0; i < 7; i++)
                {
                    GameObject d = li_day.transform.Find("day" + i).gameObject;
                    GameObject g = li_gold.transform.Find("gold" + i).gameObject;
                    if (lqInd == i)
                    {
                        d.SetActive(true);
                        g.SetActive(true);
                    }
                    else
                    {
                        d.SetActive(false);
                        g.SetActive(false);
                    }
                }
                break;

            case "7":
                // Cases "7" to "11" also set a one-time flag key to 1. "IsGunBuyed" + 2
                // concatenates to "IsGunBuyed2".
                PlayerPrefs.SetInt("libao_shouchong", 1);
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 2000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                PlayerPref.TotalGrenade = PlayerPrefs.GetInt("TotalGarnade", 0);
                PlayerPref.TotalGrenade += 2;
                PlayerPrefs.SetInt("TotalGarnade", PlayerPref.TotalGrenade);
                PlayerPrefs.SetInt("IsGunBuyed" + 2, 1);
                break;

            case "8":
                PlayerPrefs.SetInt("libao_xinshou", 1);
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 2000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                PlayerPrefs.SetInt("IsGunBuyed" + 3, 1);
                break;

            case "9":
                PlayerPrefs.SetInt("libao_juedi", 1);
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 2000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                PlayerPrefs.SetInt("IsGunBuyed" + 4, 1);
                // Concatenation runs left to right, so "cardProperty" + 7 + 0 gives
                // "cardProperty70", not a sum.
                PlayerPrefs.SetString("cardProperty" + 7 + 0, "0");
                break;

            case "10":
                PlayerPrefs.SetInt("libao_juese", 1);
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 6000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                PlayerPrefs.SetString("cardProperty" + 3 + 0, "0");
                PlayerPrefs.SetString("cardProperty" + 6 + 0, "0");
                break;
            case "11":

                PlayerPrefs.SetInt("libao_simi", 1);
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 50000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                PlayerPref.TotalGrenade = PlayerPrefs.GetInt("TotalGarnade", 0);
                PlayerPref.TotalGrenade += 5;
                PlayerPrefs.SetInt("TotalGarnade", PlayerPref.TotalGrenade);
                PlayerPrefs.SetInt("IsGunBuyed" + 2, 1);
                PlayerPrefs.SetInt("IsGunBuyed" + 5, 1);
                PlayerPrefs.SetString("cardProperty" + 5 + 0, "0");
                PlayerPrefs.SetString("cardProperty" + 7 + 0, "0");
                break;
        }
    }


}
