/*
 * Runs a character shop page. Eight cards, each with a state, a price and a name, take their
 * values from PlayerPrefs over built-in defaults and show select, use, using or price badges.
 * Selecting a card highlights it, shows its npc under aLRuns and the left buy panel. Buying spends
 * PlayerPref.TotalDoller, using marks one card as in use, and each change is persisted by
 * saveData. enter and clickBack swap this page with another through GAui animations.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
public class jueseShop : MonoBehaviour
{

    private GameObject[] card;//角色
    /// <summary>
    /// State "-1" means not owned, "0" owned and "1" in use; every badge toggle reads it this way.
    /// </summary>
    private string[][] cardProperty;//角色属性（使用，价格，名称）
    private int cardSelectInd;//角色当前选中的编码
    private int cardUseInd;//使用的角色编码

    private GameObject leftBuy;//left的购买界面

    public GAui myGAui;//左右动画移动的脚本
    public GAui gotoGAui;//GAui这个是左右移动的编码
    public Text textCash;//文本指引

    public GameObject aLRuns;

    // Use this for initialization
    public void Start()
    {
        //从界面的数据中读取
        cardProperty = new string[][] { new string[] { "1", "1000", "name" }, new string[] { "0", "2000", "name" }
            , new string[] { "-1", "3000", "name" }, new string[] { "-1", "4000", "name" }, new string[] { "-1", "5000", "name" }
            , new string[] { "-1", "6000", "name" }, new string[] { "-1", "7000", "name" }, new string[] { "-1", "8000", "name" }, };

        // Must run after the defaults are set and before the cards are drawn, so saved strings
        // override defaults.
        loadData();//读取数据


        //获取组件
        card = new GameObject[cardProperty.Length];
        UnityEngine.Debug.Log("cardLen:" + card.Length);
        for (int i = 0; i < card.Length; i++)
        {
            // Every row needs a child at center/right/card{i}, or .gameObject throws.
            card[i] = transform.Find("center/right/card" + i).gameObject;

            card[i].transform.Find("select").gameObject.SetActive(i == cardSelectInd);
            // At most one of use, using and price shows per card, chosen by its state.
            card[i].transform.Find("use").gameObject.SetActive(cardProperty[i][0] == "0");
            card[i].transform.Find("using").gameObject.SetActive(cardProperty[i][0] == "1");
            card[i].transform.Find("price").gameObject.SetActive(cardProperty[i][0] == "-1");
            GameObject price = card[i].transform.Find("price/jinbi/text_doller").gameObject;

            var priceText = price.GetComponent<Text>();
            priceText.text = cardProperty[i][1];
        }


        leftBuy = transform.Find("center/left/leftbuy").gameObject;


        // cardSelectInd is still 0 here, so the first card is highlighted.
        clickJueSe(cardSelectInd);//选中美女-刷新美女内容

        myGAui.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);//中间动画页面进入
    }

    // Update is called once per frame
    void Update()
    {
        // Re-reads the shared total every frame, so changes made by other scripts show up without
        // a callback.
        textCash.text = PlayerPref.TotalDoller.ToString();
    }

    public void clickJueSe(int ind)//选择
    {
        cardSelectInd = ind;
        for (int i = 0; i < card.Length; i++)
        {
            card[i].transform.Find("select").gameObject.SetActive(i == cardSelectInd);


            // npc children are numbered from 1, so card 0 shows npc1.
            aLRuns.transform.Find("npc" + (i + 1)).gameObject.SetActive(i == cardSelectInd);

        }

        // The left panel appears only for an unowned selection and shows its price.
        leftBuy.SetActive(cardProperty[cardSelectInd][0] == "-1");
        leftBuy.transform.Find("jinbi/text_doller").GetComponent<Text>().text = cardProperty[cardSelectInd][1];
    }

    public void clickUse(int ind)//使用
    {
        cardUseInd = ind;
        //界面数据刷新
        for (int i = 0; i < cardProperty.Length; i++)
        {
            // Only the chosen card becomes "1", and any earlier "1" drops to "0". Rows at "-1" are
            // left alone.
            if (i == cardUseInd)
                cardProperty[i][0] = "1";
            else if (cardProperty[i][0] == "1")
                cardProperty[i][0] = "0";
        }
        //数据刷新到界面
        for (int i = 0; i < card.Length; i++)
        {
            card[i].transform.Find("use").gameObject.SetActive(cardProperty[i][0] == "0");
            card[i].transform.Find("using").gameObject.SetActive(cardProperty[i][0] == "1");
            card[i].transform.Find("price").gameObject.SetActive(cardProperty[i][0] == "-1");
        }

        saveData();//存储数据
    }

    public void clickBuy(int ind)
    {
        //触发购买
        int price = int.Parse(cardProperty[ind][1]);
        UnityEngine.Debug.Log("price:" + price);
        //判断是否达到购买条件
        if (PlayerPref.TotalDoller >= price)
        {
            if (cardProperty[ind][0] == "-1")
            {
                //进行购买
                PlayerPref.TotalDoller -= price;
                // The total is written at once. The card state follows in saveData.
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                textCash.text = PlayerPref.TotalDoller.ToString();
                //购买成功
                cardProperty[ind][0] = "0";
                //刷新界面
                for (int i = 0; i < card.Length; i++)
                {
                    card[i].transform.Find("use").gameObject.SetActive(cardProperty[i][0] == "0");
                    card[i].transform.Find("using").gameObject.SetActive(cardProperty[i][0] == "1");
                    card[i].transform.Find("price").gameObject.SetActive(cardProperty[i][0] == "-1");
                }
                // Refreshed because clickLeftBuy buys the selected card, whose panel must then
                // hide.
                leftBuy.SetActive(cardProperty[cardSelectInd][0] == "-1");

                saveData();//存储数据
            }
            else
            {
                UnityEngine.Debug.Log("已购买过");
            }
        }
        else
        {
            UnityEngine.Debug.Log("现金不足");
        }
    }

    public void clickLeftBuy()//leftbuy页面的回调
    {
        clickBuy(cardSelectInd);//和buy属于一起
    }

    public void enter(GAui gFrom)//进入
    {
        // Remembered so that clickBack can animate back to this page.
        gotoGAui = gFrom;
        gotoGAui.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
        myGAui.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
        gameObject.SetActive(true);
        //加载插屏广告
        ADManager._ADManager.chaping(6);
    }

    public void clickBack()
    {
        for (int i = 0; i < card.Length; i++)
        {
            // Hides every npc that clickJueSe may have shown before the page leaves.
            aLRuns.transform.Find("npc" + (i + 1)).gameObject.SetActive(false);
        }

        gotoGAui.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
        myGAui.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    public void clickMoreCash()
    {

    }

    void loadData()
    {
        for (int i = 0; i < cardProperty.Length; i++)
        {
            for (int j = 0; j < cardProperty[i].Length; j++)
            {
                // Keys join both indices with no separator, e.g. row 1 column 2 is
                // "cardProperty12", which stays distinct for the 8 by 3 table.
                if (PlayerPrefs.HasKey("cardProperty" + i + j))
                {
                    // Only existing keys override, so a first run keeps the defaults.
                    cardProperty[i][j] = PlayerPrefs.GetString("cardProperty" + i + j);
                }
            }
        }
    }

    void saveData()
    {
        for (int i = 0; i < cardProperty.Length; i++)
        {
            for (int j = 0; j < cardProperty[i].Length; j++)
            {
                PlayerPrefs.SetString("cardProperty" + i + j, cardProperty[i][j]);
            }
        }
        // Writes the values to disk now instead of waiting for a normal quit.
        PlayerPrefs.Save();
    }
}
