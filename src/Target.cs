/*
 * Runs enemy waves as an ordered list of areas. Start shows only the enemies of area 0 and hides
 * every other area. Each call to checkClearArea counts one kill against the current area. When
 * that area's kills reach its enemy count and another area follows, the next area's enemies are
 * switched on.
 */
using UnityEngine;

public class Target : MonoBehaviour 
{
	[System.Serializable]
	public class GP_TargetArea
	{
		public GameObject[] Enemyies;
		public int killEnemy;
	}

    public GP_TargetArea[] GPTargetArea;
    int TotalArea;
    int currentArea;

    // Use this for initialization
    void Start ()
    {
        TotalArea = GPTargetArea.Length;
        currentArea = 0;

        for(int j = 0 ; j < TotalArea; j ++)
        {
            for (int i = 0; i < GPTargetArea[j].Enemyies.Length; i++)
            {

                if (j == 0)
                {
                    GPTargetArea[j].Enemyies[i].SetActive(true);
                }
                else
                {
                    GPTargetArea[j].Enemyies[i].SetActive(false);

                }
            }
        }
	}

    public void checkClearArea()
    {
        GPTargetArea[currentArea].killEnemy ++ ;
        Debug.Log("kill enemy  = "+GPTargetArea[currentArea].killEnemy);

		// Both checks are needed. With two areas of three enemies each, the third kill in area 0
		// moves on to area 1. Kills in the last area only raise its counter and never index past
		// the array.
		if(GPTargetArea[currentArea].killEnemy >= GPTargetArea[currentArea].Enemyies.Length && currentArea + 1 < TotalArea)
        {
			currentArea ++;

            Debug.Log("currentArea  = " + currentArea);
            for (int i = 0; i < GPTargetArea[currentArea].Enemyies.Length; i++  )
			{
				GPTargetArea[currentArea].Enemyies[i].SetActive(true);
			}
            
        }
    }
}
