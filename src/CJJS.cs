/*
 * Fills the end-of-match panel from CJManager's counters and pays coins by placing, writing the
 * new total to PlayerPrefs on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class CJJS : MonoBehaviour {

    public Text name;
    public Text mc;
    public Text mc1;
    public Text kill;
    public Text jingli;

    public GameObject cjwenzi;
    public GameObject sbwenzi;

 
	// Use this for initialization
	void Start () {
		
	}
	
    public void setData()
    {
        // npcCreateCount counts NPC deaths, so rank = 100 - deaths; with 99 deaths the rank is 1
        // and cjwenzi shows.
        int rank = 99 - CJManager._cjManager.npcCreateCount + 1;
        mc.text = rank.ToString();
        mc1.text = rank.ToString();
        kill.text = CJManager._cjManager.playerKill.ToString();
        if (rank == 1)
        {
            cjwenzi.SetActive(true);
            sbwenzi.SetActive(false);

        }
        else
        {
            cjwenzi.SetActive(false);
            sbwenzi.SetActive(true);
        }
       
        name.text = PlayerPrefs.GetString("playerNameID", string.Empty);
       
           // reward = (100 - rank) * 10, so rank 1 pays 990 and rank 40 pays 600. Calling setData
           // twice pays twice.
           int reward = (100 - rank);
            reward *= 10;
            jingli.text = reward.ToString();

            PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
            PlayerPref.TotalDoller += reward;
            PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);


    }
	// Update is called once per frame
	void Update () {
		
	}
}
