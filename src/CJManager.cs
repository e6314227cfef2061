/*
 * Runs a 99-NPC match: a coroutine spawns one NPC per second at random points, and other scripts
 * report kills and deaths through the static _cjManager. Once spawning has ended and the live
 * count reaches zero, a finished-match counter in PlayerPrefs is incremented and
 * GP_manager.GameOver is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CJManager : MonoBehaviour {


    public Transform creatPointParent;
    public GameObject[] npcPrefab;
    public Text jinbiText;
    public int jinbi;
    /// <summary>
    /// Assigned in Start, not Awake, so it is null for callers that run before this Start.
    /// </summary>
    public static CJManager _cjManager;
    public int npcCount;
    /// <summary>
    /// Incremented on each death, not on spawn; CJJS derives the rank from it.
    /// </summary>
    public int npcCreateCount;
    public int playerKill;
   
    private bool iscreateEnd;
    public GP_manager gpm;
   

    private void Awake()
    {
        PlayerPref.LevelNo = 6;
    }

    // Use this for initialization
    void Start () {
        _cjManager = this;

        jinbi = 0;
        StartCoroutine(createNPC(99));
		
	}

    public void playerKillAdd()
    {
        playerKill++;
    }

    public void npcDead()
    {
        // The game-over check only passes after spawning has ended. If every NPC dies while
        // spawning continues, the check waits for a death after the last spawn.
        npcCreateCount++;
        npcCount--;
        if(iscreateEnd)
        {
            if(npcCount<=0)
            {
                int chijicishu = PlayerPrefs.GetInt("chijicishu", 0);
                chijicishu++;
                PlayerPrefs.SetInt("chijicishu",chijicishu);
                gpm.GameOver();
            }
        }

    }

    // Update is called once per frame
    void Update () {
        if (jinbiText)
        {
            jinbiText.text = jinbi.ToString();
        }
    }

    IEnumerator createNPC(int num)
    {
        for (int i = 0; i < num; i++)
        {
            // Picks a random spawn child and a random prefab. Each prefab must carry an AI
            // component, or the next line throws.
            Transform p =  creatPointParent.GetChild(UnityEngine.Random.Range(0, creatPointParent.childCount));
            GameObject npc = Instantiate(npcPrefab[UnityEngine.Random.Range(0, npcPrefab.Length)], p.position, Quaternion.identity);
            npc.GetComponent<AI>().cjAI = true;
            npc.GetComponent<AI>().factionNum = 3;
            // Live NPC count, decremented in npcDead.
            npcCount++;
            yield return new WaitForSeconds(1);
        }
        iscreateEnd = true;
    }

    
}
