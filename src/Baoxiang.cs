/*
 * Runs a random prize draw funded by coins or by video. jinbiCB spends 500 coins, and shipin
 * requests a rewarded video through ADManager; both jinbiCB and shipinCB lead to choujiang.
 * choujiang plays the opening animation and starts showjieguo, which picks a prize by weighted
 * roll, writes it into PlayerPrefs and shows the reward popup. animatState gates coin draws: it is
 * 0 while a draw runs and returns to 1 once the box has closed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Baoxiang : MonoBehaviour {
    public Text jinbi;
    public GameObject bxObj;
    public GameObject shipin2;
    /// <summary>
    /// A value of 0 blocks jinbiCB. It starts at 0 and becomes 1 half a second after Start.
    /// </summary>
    private int animatState;
    // Use this for initialization
    void Start () {
        // The second video object shows only when GetAdFlag(13) returns true, so off Android it
        // stays hidden.
        if (ADManager.GetAdFlag(13))
        {
            shipin2.SetActive(true);
        }
        else
        {
            shipin2.SetActive(false);
        }

        StartCoroutine(tiaochuAnimat());
    }

    IEnumerator tiaochuAnimat()
    {
        yield return new WaitForSeconds(0.5f);
        animatState = 1;
    }

    public void open()
    {
        bxObj.SetActive(true);
        bxObj.GetComponent<Animator>().Play("chuxian");
    }
    public void close()
    {
        bxObj.SetActive(false);
    }

    public void choujiang()
    {
        // Setting animatState to 0 refuses coin draws until showjieguo finishes.
        bxObj.GetComponent<Animator>().SetBool("open", true);
        animatState = 0;
        StartCoroutine("showjieguo");
    }

    IEnumerator showjieguo()
    {
        yield return new WaitForSeconds(1.8f);
        // Prize weights in index order. The roll r (0 to 99) picks the first index whose running
        // sum exceeds r. For example, r = 45 passes the sum of 42 after index 6 and stops at index
        // 7, where the sum is 47. The sums reach 82 after index 11, so index 12 takes r from 82 to
        // 99.
        int[] gl = new int[] { 6,6,6,6,6,6,6,5,5,5,5,20,20 };
        int r = Random.Range(0, 100);
        int add = 0;
        int index = 0;
        for(int i=0;i<gl.Length;i++)
        {
            add += gl[i];
            if(r<add)
            {
                index = i;
                break;
            }
        }
        // Indices 0 to 6 unlock card keys "cardProperty10" to "cardProperty70", indices 7 to 10
        // set gun flags 2 to 5, index 11 adds 2 grenades and index 12 adds 2 armor.
        switch(index)
        {
            case 0:
                PlayerPrefs.SetString("cardProperty" + 1 + 0, "0");
                DXUIManager._DXUIManager.showGXHD(10, 1, false);
                break;
            case 1:
                PlayerPrefs.SetString("cardProperty" + 2 + 0, "0");
                DXUIManager._DXUIManager.showGXHD(11, 1, false);
                break;
            case 2:
                PlayerPrefs.SetString("cardProperty" + 3 + 0, "0");
                DXUIManager._DXUIManager.showGXHD(12, 1, false);
                break;
            case 3:
                PlayerPrefs.SetString("cardProperty" + 4 + 0, "0");
                DXUIManager._DXUIManager.showGXHD(13, 1, false);
                break;
            case 4:
                PlayerPrefs.SetString("cardProperty" + 5 + 0, "0");
                DXUIManager._DXUIManager.showGXHD(14, 1, false);
                break;
            case 5:
                PlayerPrefs.SetString("cardProperty" + 6 + 0, "0");
                DXUIManager._DXUIManager.showGXHD(15, 1, false);
                break;
            case 6:
                PlayerPrefs.SetString("cardProperty" + 7 + 0, "0");
                DXUIManager._DXUIManager.showGXHD(16, 1, false);
                break;
            case 7:
                PlayerPrefs.SetInt("IsGunBuyed" + 2, 1);
                DXUIManager._DXUIManager.showGXHD(5, 1, false);
                break;
            case 8:
                PlayerPrefs.SetInt("IsGunBuyed" + 3, 1);
                DXUIManager._DXUIManager.showGXHD(6, 1, false);
                break;
            case 9:
                PlayerPrefs.SetInt("IsGunBuyed" + 4, 1);
                DXUIManager._DXUIManager.showGXHD(7, 1, false);
                break;
            case 10:
                PlayerPrefs.SetInt("IsGunBuyed" + 5, 1);
                DXUIManager._DXUIManager.showGXHD(8, 1, false);
                break;
            case 11:
                PlayerPref.TotalGrenade = PlayerPrefs.GetInt("TotalGarnade", 0);
                PlayerPref.TotalGrenade += 2;
                PlayerPrefs.SetInt("TotalGarnade", PlayerPref.TotalGrenade);
                DXUIManager._DXUIManager.showGXHD(0, 2, false);
                break;
            case 12:
                PlayerPref.TotalArmor = PlayerPrefs.GetInt("TotalArmor", 0);
                PlayerPref.TotalArmor += 2;
                PlayerPrefs.SetInt("TotalArmor", PlayerPref.TotalArmor);
                DXUIManager._DXUIManager.showGXHD(1, 2, false);
                break;
        }

        // Closes the box after a pause, then re-enables coin draws half a second later.
        yield return new WaitForSeconds(0.5f);
        bxObj.GetComponent<Animator>().SetBool("open", false);
        yield return new WaitForSeconds(0.5f);
        animatState = 1;
        
    }

    public void jinbiCB()
    {
        // Ignored while a draw runs or during the first half second after Start.
        if (animatState == 0)
            return;
        PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
        // Reloads the saved total before checking it. Below 500 nothing is spent and the shortage
        // popup appears instead.
        if (PlayerPref.TotalDoller >= 500)
        {
            PlayerPref.TotalDoller -= 500;
            PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
            jinbi.text = PlayerPref.TotalDoller.ToString();
            choujiang();
        }
        else
        {
            Debug.Log("金币不足");
            DXUIManager._DXUIManager.showJinbiBuzu();
        }

    }
    public void shipin()
    {
        ADManager._ADManager.shipin("shiPinBaoXiang");
    }

    /// <summary>
    /// Starts a draw without the animatState check that jinbiCB applies.
    /// </summary>
    public void shipinCB()
    {
        choujiang();
    }

    void Update () {
        // Refreshes the coin label every frame from the shared in-memory total.
        jinbi.text = PlayerPref.TotalDoller.ToString();
    }
}
