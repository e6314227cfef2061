using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup layer. Each popup closes by its own button in the scene.
/// </summary>
public class DXUIManager : MonoBehaviour {

    public static DXUIManager _DXUIManager;

    public GameObject gxhd;//恭喜获得
    public Image gxhdIcon;
    public Text gxhdNum;
    // Indexed by kind: 0 grenade, 1 armor, 2 cash, 5-8 guns 2-5, 10-16 characters 1-7.
    public Sprite[] gxhdSprite;

    public GameObject jinbiBuzu;//金币不足
    public GameObject goumaichenggong;//购买成功

    void Awake()
    {
        _DXUIManager = this;
    }

    public void showGXHD(int kind, int count, bool flag)
    {
        gxhdIcon.sprite = gxhdSprite[kind];
        gxhdNum.text = "x" + count;
        gxhd.SetActive(true);
    }

    public void showJinbiBuzu()
    {
        jinbiBuzu.SetActive(true);
    }

    public void showGoumaichenggong()
    {
        goumaichenggong.SetActive(true);
    }
}
