/*
 * Keeps the player's cash and medal totals in PlayerPrefs and shows them in two Text fields. Start
 * zeroes the pending "RewardCash" and "RewardMedal" entries. CashADs and MedalAdds later add the
 * pending reward to "TotalDoller" or "TotalMedal", copy the sum into the static PlayerPref fields
 * that other scripts read, update the label and clear the pending reward.
 */
using UnityEngine;
using UnityEngine.UI;
public class BuyProdectIAP : MonoBehaviour
{
    public Text TxtDoller;
    public Text TxtMedal;

    void Awake()
    {

        string key = "your public key from the Android developer portal here";
        key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        Invoke("InitialCall", 1f);

    }

    private void InitialCall()
    {
        string[] items = { "cash210", "cash450", "cash1150", "cash2400", "cash5000", "45medals", "97medals", "250medals", "520medals", "1200medals", "removeads" };
    }

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("RewardCash", 0);
        PlayerPrefs.SetInt("RewardMedal", 0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BuyItemCash(int cash)
    {
        // Builds ids of the form "cash" plus amount, e.g. 450 gives "cash450".
        UnityEngine.Debug.Log("cash" + cash);
    }

    public void BuyItemMedal(int Medal)
    {
        UnityEngine.Debug.Log(Medal + "medals");
    }

    public void Removeads()
    {
    }


    public void CashADs()
    {
        PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller");
        PlayerPref.TotalDoller += PlayerPrefs.GetInt("RewardCash");
        PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
        TxtDoller.text = PlayerPref.TotalDoller.ToString();
        // Zeroing after adding means a repeat call with no new reward adds 0, so one reward is
        // never counted twice.
        PlayerPrefs.SetInt("RewardCash", 0);
    }

    public void MedalAdds()
    {
        PlayerPref.TotalMedal = PlayerPrefs.GetInt("TotalMedal");
        PlayerPref.TotalMedal += PlayerPrefs.GetInt("RewardMedal");
        PlayerPrefs.SetInt("TotalMedal", PlayerPref.TotalMedal);
        PlayerPrefs.SetInt("RewardMedal", 0);
        TxtMedal.text = PlayerPref.TotalMedal.ToString();
    }
}
