using UnityEngine;

/// <summary>
/// Daily sign-in: one claim a day, the day's coins from the table below.
/// </summary>
public class Qiandao : MonoBehaviour {

    public int[] jinbi = { 100, 200, 300, 400, 500, 600, 1000 };

    //领取 (multiple: 1 from the button, 2 after the double-reward video).
    public void lingquCB(int multiple)
    {
        string mrid = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("qiandaoDay", string.Empty) == mrid)
        {
            Debug.Log("今天已签到");
            return;
        }
        int ind = PlayerPrefs.GetInt("qiandaoInd", 0);
        int add = jinbi[ind] * multiple;
        PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
        PlayerPref.TotalDoller += add;
        PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
        PlayerPrefs.SetString("qiandaoDay", mrid);
        PlayerPrefs.SetInt("qiandaoInd", (ind + 1) % jinbi.Length);
        PlayerPrefs.Save();
        DXUIManager._DXUIManager.showGXHD(2, add, false);
    }
}
