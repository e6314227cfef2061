/*
 * Holds a second singleton whose budan maps an order index string to fixed amounts of coins,
 * grenades and armor plus unlock flags, writing them into PlayerPrefs. It uses the same PlayerPref
 * fields and storage keys as ADManager, so goods granted through either class land in the same
 * saved totals. There is no case "6" here, so that index, like any other unlisted string, changes
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ADManager2 : MonoBehaviour
{

    private static Dictionary<string, int> ff;

    static AndroidJavaObject currActivity;
    public static ADManager2 _ADManager2;

    // Use this for initialization
    void Awake()
    {
        // The first instance becomes _ADManager2; later instances are neither replacing it nor
        // destroyed.
        if (_ADManager2 == null)
            _ADManager2 = this;
        else
            return;

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Each case reloads the stored coin total, adds to it and writes it back, so the saved value
    /// and PlayerPref.TotalDoller agree afterwards. PlayerPrefs.Save is not called here.
    /// </summary>
    public void budan(string index)
    {
        //盒子补单.
        Debug.Log("jj------budan");

        switch (index)
        {
            case "1":
                Debug.Log("jj------1");
                // Cases "1" to "3" show the reward popup with the amount added (1000, 5100 and
                // 11000); the later cases change only storage.
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 1000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                DXUIManager._DXUIManager.showGXHD(2, 1000, false);
                break;
            case "2":
                Debug.Log("jj------2");
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 5100;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                DXUIManager._DXUIManager.showGXHD(2, 5100, false);
                break;
            case "3":
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 11000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                DXUIManager._DXUIManager.showGXHD(2, 11000, false);
                break;
            case "4":
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 2888;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                // The grenade key is spelled "TotalGarnade", the same string every other grenade
                // read and write uses.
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

            case "7":
                // Each case from "7" on sets its own one-time flag key to 1 before granting goods.
                PlayerPrefs.SetInt("libao_shouchong", 1);
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 2000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                PlayerPref.TotalGrenade = PlayerPrefs.GetInt("TotalGarnade", 0);
                PlayerPref.TotalGrenade += 2;
                PlayerPrefs.SetInt("TotalGarnade", PlayerPref.TotalGrenade);
                // Concatenation gives the key "IsGunBuyed2".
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
                // Left-to-right string concatenation yields "cardProperty70".
                PlayerPrefs.SetString("cardProperty" + 7 + 0, "0");
                break;

            case "10":
                PlayerPrefs.SetInt("libao_juese", 1);
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                // Grants 3000 coins plus the card keys "cardProperty30" and "cardProperty60".
                PlayerPref.TotalDoller += 3000;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                PlayerPrefs.SetString("cardProperty" + 3 + 0, "0");
                PlayerPrefs.SetString("cardProperty" + 6 + 0, "0");


                break;
            case "11":

                // Grants 2000 coins, 5 grenades, gun flags 2 and 5, and card keys 50 and 70.
                PlayerPrefs.SetInt("libao_simi", 1);
                PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
                PlayerPref.TotalDoller += 2000;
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

    static AndroidJavaClass unityClass = null;
}
