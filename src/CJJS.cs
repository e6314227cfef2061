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
        int tempmc = 99 - CJManager._cjManager.npcCreateCount + 1;
        mc.text = tempmc.ToString();
        mc1.text = tempmc.ToString();
        kill.text = CJManager._cjManager.playerKill.ToString();
        if (tempmc == 1)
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
       
           int tem = (100 - tempmc);
            tem *= 10;
            jingli.text = tem.ToString();

            PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller", 0);
            PlayerPref.TotalDoller += tem;
            PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);


    }
	// Update is called once per frame
	void Update () {
		
	}
}
