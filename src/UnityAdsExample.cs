/*
 * Handles rewarded video requests and pays out their rewards. Start shows or hides the health and
 * ammo buttons from ADManager flags. ShowRewardedAd applies a daily limit and a cooldown to
 * in-play ammo and health, stores the request type in PlayerPref.RewardedBonusType, and calls the
 * Android activity's static shipin with a number for that type. ONCompleteVedioAds reads the
 * stored type to grant the reward, and ChiJiBuJi grants it at once. Most rewards end by passing an
 * index and an amount to DXUIManager.showGXHD.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class UnityAdsExample : MonoBehaviour
{
    // Initialize the Ads listener and service:
    string gameID = "YOUR_GAME_ID";

    public GameObject xue;
    public GameObject danyao;

    public GameObject RewardAds;
    public GameObject RewardAds_panal;

    public Qiandao qiandao;
    public Baoxiang baoxiang;
    
    // Use this for initialization
    void Start()
    {
        // Flags 10 and 11 are the same numbers ShowRewardedAd sends to shipin for Playmode_Health
        // and Playmode_Bullet. Each button is touched only when it is assigned.
        if (ADManager.GetAdFlag(10))
        {
            if (xue)
            {
                xue.SetActive(true);
            }
        }
        else
        {
            if (xue)
            {
                xue.SetActive(false);
            }
        }
        
         if(ADManager.GetAdFlag(11))
        {
            if(danyao)
            {
                danyao.SetActive(true);
            }
        }
        else
        {
            if (danyao)
            {
                danyao.SetActive(false);
            }
        }
    }

    // Initialize the Unity Ads service when the game starts:
    void Awake()
    {
        // Runs in Awake, so initialisation begins before Start and before any button can reach
        // showunityrewardedAds.
        Advertisement.Initialize(gameID);
    }

    //  Show a rewarded video ad:
    public void showunityrewardedAds()
    {
        // Does nothing when the rewardedVideo placement is not ready. The result goes to
        // HandleShowResult, which only logs a skip and grants nothing.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            
             var options = new ShowOptions { resultCallback = HandleShowResult };
             Advertisement.Show("rewardedVideo", options);
        }
    }


    public void ShowRewardedAd(string type)
    {
        // flag decides whether the request reaches the Android side. Every type other than the two
        // limited ones passes.
        bool flag = true;
        if (type == "Playmode_Bullet")
        {
            // The counter key includes today's date, so each day starts from a new key at 0.
            // Example: on a new day num goes 1, 2, 3, and the fourth call finds 3 and sets flag
            // false.
            string curDate = DateTime.Now.ToString("yyyy-MM-dd");
            int num = PlayerPrefs.GetInt("Playmode_Bullet" + curDate, 0);

            if(num<3)
            {
                num++;
                PlayerPrefs.SetInt("Playmode_Bullet" + curDate, num);
                PlayerPrefs.Save();
            }
            else
            {
                flag = false;
                Debug.Log("补充弹药失败，次数用完");
            }
        }
        else if (type == "Playmode_Health")
        {
            var cur_t = System.DateTime.Now;

            // The last accepted time is stored as text and parsed back. A request passes only 360
            // or more seconds after the last accepted one, and a refused request does not reset
            // that time. The first request finds no key and is accepted.
            string ct = cur_t.ToString("yyyy-MM-dd HH:mm:ss");
            {
                if (PlayerPrefs.HasKey("Playmode_Health"))
                {
                    string lastclick_time = PlayerPrefs.GetString("Playmode_Health", ct);

                    var last_t = System.DateTime.Parse(lastclick_time);

                    TimeSpan ts2 = cur_t.Subtract(last_t);
                    Debug.Log("c="+ts2.TotalSeconds);

                    if (ts2.TotalSeconds >= 360) // 6min
                    {
                        PlayerPrefs.SetString("Playmode_Health", ct);
                        PlayerPrefs.Save();
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                        Debug.Log("补充血量失败，时间间隔太短");
                    }
                }
                else
                {
                    PlayerPrefs.SetString("Playmode_Health", ct);
                    PlayerPrefs.Save();

                    flag = true;
                }
            }
        }
        
        
        if (flag)
        {
            // The type is stored before the Android call so ONCompleteVedioAds can tell which
            // reward to grant.
            PlayerPref.RewardedBonusType = type;

            int chance_type = 0;
            // Cash is checked on its own and no later branch matches it, so it keeps 12, the same
            // number as gengduojinbi. Unlisted types send 0.
            if (PlayerPref.RewardedBonusType.Equals("Cash"))
            {
                chance_type = 12;
                Debug.Log("111111111111111");
            }

            
            if (PlayerPref.RewardedBonusType.Equals("Playmode_Health"))
            {
                chance_type = 10;
            }
            else if (PlayerPref.RewardedBonusType.Equals("Playmode_Bullet"))
            {
                chance_type = 11;
            }
            else if (PlayerPref.RewardedBonusType.Equals("qianDaoShuangBei"))
            {
                chance_type = 9;
            }
            else if(PlayerPref.RewardedBonusType.Equals("shiPinBaoXiang"))
            {
                chance_type = 13;
            }
            else if(PlayerPref.RewardedBonusType.Equals("gengduojinbi"))
            {
                chance_type = 12;
            }


            // Reaches the current Android activity through UnityPlayer.currentActivity and calls
            // its static method shipin with the number.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.CallStatic("shipin",chance_type);
        }
    }

    /// <summary>
    /// Stores the type and grants its reward directly through ONCompleteVedioAds, with neither the
    /// daily limit nor the cooldown.
    /// </summary>
    public void ChiJiBuJi(string type)
    {
        PlayerPref.RewardedBonusType = type;

        {
            ONCompleteVedioAds();
        }
    }

    void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
        }
    }

    public void ONCompleteVedioAds()
    {
        // ChanceShow stays -1 for rewards that show no popup. Any case that sets it to 0 or more
        // ends in showGXHD(ChanceShow, Bonus, false). An unknown type changes nothing.
        int ChanceShow = -1;
        int Bonus = 0;
        switch (PlayerPref.RewardedBonusType)
        {
            // The menu rewards reuse danyao as the reward panel: they set its RewardText and turn
            // on only the matching icon child.
            case "Cash":
                danyao.SetActive(true);
                RewardAds_panal.SetActive(true);
                danyao.transform.Find("RewardText").GetComponent<Text>().text = "现金 + 12";
                danyao.transform.Find("grenade").gameObject.SetActive(false);
                danyao.transform.Find("armor").gameObject.SetActive(false);
                danyao.transform.Find("medal").gameObject.SetActive(false);
                danyao.transform.Find("cash").gameObject.SetActive(true);
                PlayerPref.TotalDoller += 12;
                // Each total is written back to PlayerPrefs at once. Every grenade branch here
                // uses the key TotalGarnade.
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                if (gameObject.GetComponent<MM_manager>())
                {
                    // ResetDoler is called only when an MM_manager sits on this same GameObject.
                    gameObject.GetComponent<MM_manager>().ResetDoler();
                }
                ChanceShow = 2;
                Bonus = 12;
                break;
            // Medal leaves ChanceShow at -1, so it adds 3 medals without the showGXHD popup.
            case "Medal":
                danyao.SetActive(true);
                RewardAds_panal.SetActive(true);
                danyao.transform.Find("RewardText").GetComponent<Text>().text = "勋章 + 3";
                danyao.transform.Find("grenade").gameObject.SetActive(false);
                danyao.transform.Find("armor").gameObject.SetActive(false);
                danyao.transform.Find("medal").gameObject.SetActive(true);
                danyao.transform.Find("cash").gameObject.SetActive(false);
                PlayerPref.TotalMedal += 3;
                PlayerPrefs.SetInt("TotalMedal", PlayerPref.TotalMedal);
                if (gameObject.GetComponent<MM_manager>())
                {
                    gameObject.GetComponent<MM_manager>().ResetDoler();
                }
                break;
            case "Grenade":
                danyao.SetActive(true);
                RewardAds_panal.SetActive(true);
                danyao.transform.Find("RewardText").GetComponent<Text>().text = "手榴弹 + 1";
                danyao.transform.Find("grenade").gameObject.SetActive(true);
                danyao.transform.Find("armor").gameObject.SetActive(false);
                danyao.transform.Find("medal").gameObject.SetActive(false);
                danyao.transform.Find("cash").gameObject.SetActive(false);
                PlayerPref.TotalGrenade += 1;
                PlayerPrefs.SetInt("TotalGarnade", PlayerPref.TotalGrenade);
                if (gameObject.GetComponent<MM_manager>())
                {
                    gameObject.GetComponent<MM_manager>().ResetDoler();
                }
                ChanceShow = 0;
                Bonus = 1;
                break;
            case "Armor":
                danyao.SetActive(true);
                RewardAds_panal.SetActive(true);
                danyao.transform.Find("RewardText").GetComponent<Text>().text = "防弹衣 + 1";
                danyao.transform.Find("grenade").gameObject.SetActive(false);
                danyao.transform.Find("armor").gameObject.SetActive(true);
                danyao.transform.Find("medal").gameObject.SetActive(false);
                danyao.transform.Find("cash").gameObject.SetActive(false);
                PlayerPref.TotalArmor += 1;
                PlayerPrefs.SetInt("TotalArmor", PlayerPref.TotalArmor);
                if (gameObject.GetComponent<MM_manager>())
                {
                    gameObject.GetComponent<MM_manager>().ResetDoler();
                }
                ChanceShow = 1;
                Bonus = 1;
                break;
            // The in-play health and ammo rewards are handed to ExtraItemADs on this GameObject
            // and show no popup.
            case "Playmode_Health":
                gameObject.GetComponent<ExtraItemADs>().HealthAdsByVedioAds();
                break;
            case "Playmode_Bullet":
                gameObject.GetComponent<ExtraItemADs>().BulletAdsByVedioAds();
                break;
            case "Playmode_Grenade":
                PlayerPref.TotalGrenade += 1;
                PlayerPrefs.SetInt("TotalGarnade", PlayerPref.TotalGrenade);
                gameObject.GetComponent<ExtraItemADs>().FreeGrenade_in();
                ChanceShow = 0;
                Bonus = 1;
                break;
            // Adds one armor and lets GP_manager show its armor display, without the popup.
            case "Playmode_Armor":
                PlayerPref.TotalArmor += 1;
                PlayerPrefs.SetInt("TotalArmor", PlayerPref.TotalArmor);
                gameObject.GetComponent<GP_manager>().ArmorAdsShow();
                break;
            case "Playmode_Double":
                Debug.Log("Playmode_Double");
                GP_manager gp_manager = GetComponent<GP_manager>();
                if (gp_manager)
                {
                    gp_manager.GPGameCompleted.TxtQuest.text = PlayerPref.TotalQuest.ToString();
                    // The total grows by 12 plus 2 per kill, and TxtCash shows twice that.
                    // Example: with 5 kills the total grows by 22 and the text reads +44.
                    PlayerPref.TotalDoller = PlayerPref.TotalDoller + 12 + PlayerPref.KillEnemy * 2;
                    gp_manager.GPGameCompleted.TxtCash.text = "+" + ((12 + PlayerPref.KillEnemy * 2) * 2).ToString();
                    PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                }
                break;
            case "Playmode_WuQi":
                // This reward costs 400 jinbi from CJManager. With less, jinbi is left as it is
                // and showJinbiBuzu is called instead.
                if (CJManager._cjManager.jinbi >= 400)
                {
                    CJManager._cjManager.jinbi -= 400;
                    // Looks for the weapon holder by its full path first, then falls back to a
                    // search by name.
                    GameObject player_ob = GameObject.Find("gamecore/FPS Main _Final/FPS Weapons");
                    if (!player_ob)
                    {
                        player_ob = GameObject.Find("FPS Weapons");
                    }
                    if (player_ob)
                    {
                        PlayerWeapons playerWeapons = player_ob.GetComponent<PlayerWeapons>();
                        if (playerWeapons)
                        {
                            // The integer Random.Range excludes its top value, so primarygun is 2
                            // to 5 and ChanceShow becomes 5 to 8.
                            PlayerPref.primarygun = UnityEngine.Random.Range(2, 6);
                            playerWeapons.setPrimaryWeapon(PlayerPref.primarygun);
                            ChanceShow = PlayerPref.primarygun + 3;
                            Bonus = 1;
                        }
                    }
                }
                else
                {
                    DXUIManager._DXUIManager.showJinbiBuzu();
                }
                break;
            case "Playmode_BuJi":
                // r is 0, 1 or 2, since the integer Range excludes 3. Each outcome costs 400
                // jinbi, and only the grenade outcome shows a popup.
                int r = UnityEngine.Random.Range(0, 3);
                switch (r)
                {
                    case 0:
                        if (CJManager._cjManager.jinbi >= 400)
                        {
                            CJManager._cjManager.jinbi -= 400;
                            PlayerPref.TotalGrenade += 1;
                            PlayerPrefs.SetInt("TotalGarnade", PlayerPref.TotalGrenade);
                            gameObject.GetComponent<GP_manager>().GPMain.TxtGarnade.text = PlayerPref.TotalGrenade + "";
                            ChanceShow = 0;
                            Bonus = 1;
                        }
                        else
                        {
                            DXUIManager._DXUIManager.showJinbiBuzu();
                        }
                        break;
                    case 1:
                        if (CJManager._cjManager.jinbi >= 400)
                        {
                            CJManager._cjManager.jinbi -= 400;
                            // Heals by 100 through the player that ExtraItemADs holds.
                            gameObject.GetComponent<ExtraItemADs>().player.HealPlayer(100, false);
                        }
                        else
                        {
                            DXUIManager._DXUIManager.showJinbiBuzu();
                        }
                        break;
                    case 2:
                        if (CJManager._cjManager.jinbi >= 400)
                        {
                            CJManager._cjManager.jinbi -= 400;
                            gameObject.GetComponent<ExtraItemADs>().cjAddBullet();
                        }
                        else
                        {
                            DXUIManager._DXUIManager.showJinbiBuzu();
                        }
                        break;
                    default:
                        Debug.Log("WTF random?");
                        break;
                }
                break;
            case "qianDaoShuangBei":
                if (qiandao)
                {
                    // Passes 2 to qiandao.lingquCB. Nothing happens when qiandao is unassigned.
                    qiandao.lingquCB(2);
                }
                break;
            case "shiPinBaoXiang":
                if(baoxiang)
                {
                    baoxiang.shipinCB();
                }
                break;
            // gengduojinbi adds 15 cash, while Cash adds 12. Both show popup index 2 with their
            // own amount.
            case "gengduojinbi":
                PlayerPref.TotalDoller += 15;

                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);

                if (gameObject.GetComponent<MM_manager>())
                {
                    gameObject.GetComponent<MM_manager>().ResetDoler();
                }
                ChanceShow = 2;
                Bonus = 15;
                break;
        }

        if (ChanceShow >= 0)
        {
            DXUIManager._DXUIManager.showGXHD(ChanceShow, Bonus, false);
        }
    }
}
