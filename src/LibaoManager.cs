/*
 * Opens one shop or gift-pack panel at a time and keeps it, with the close and buy callbacks given
 * for it, until the next show replaces them. A buy button passes its offer number to ADManager's
 * bill, and the callback handed to bill reports that number to budan before it runs the buy
 * callback. close hides the kept panel and runs its close callback once. The shop and libaoLayer
 * panels are shown with no callbacks, which also drops the callbacks of any panel shown before
 * them.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Gift-pack panels. Offers: 1-3 cash packs, 4 chaozhuan, 6 seven-day, 7 shouchong, 8 xinshou,
/// 9 juedi, 10 juese, 11 simi.
/// </summary>
public class LibaoManager : MonoBehaviour {

    public static LibaoManager _libaoManager;

    public GameObject shop;
    public GameObject libaoLayer;
    public GameObject xinshoulibao;
    public GameObject juedilibao;
    public GameObject jueselibao;
    public GameObject similibao;
    public GameObject shouchonglibao;
    public GameObject chaozhuanlibao;

    GameObject curLayer;
    UnityAction _closeCB;
    UnityAction _buyCB;

    void Awake()
    {
        _libaoManager = this;
    }

    void show(GameObject layer, UnityAction closeCB, UnityAction buyCB)
    {
        curLayer = layer;
        _closeCB = closeCB;
        _buyCB = buyCB;
        layer.SetActive(true);
    }

    public void show_shop()
    {
        show(shop, null, null);
    }

    public void show_libaoLayer()
    {
        show(libaoLayer, null, null);
    }

    public void show_xinshoulibao(UnityAction closeCB, UnityAction buyCB)
    {
        show(xinshoulibao, closeCB, buyCB);
    }

    public void show_juedilibao(UnityAction closeCB, UnityAction buyCB)
    {
        show(juedilibao, closeCB, buyCB);
    }

    public void show_jueselibao(UnityAction closeCB, UnityAction buyCB)
    {
        show(jueselibao, closeCB, buyCB);
    }

    public void show_similibao(UnityAction closeCB, UnityAction buyCB)
    {
        show(similibao, closeCB, buyCB);
    }

    public void show_shouchonglibao(UnityAction closeCB, UnityAction buyCB)
    {
        show(shouchonglibao, closeCB, buyCB);
    }

    public void show_chaozhuanlibao(UnityAction closeCB, UnityAction buyCB)
    {
        show(chaozhuanlibao, closeCB, buyCB);
    }

    //购买.
    public void buy(int index)
    {
        // Read at the click, so the callback that bill runs later still calls this panel's buy
        // callback even if another panel has been shown in the meantime.
        UnityAction buyCB = _buyCB;
        ADManager._ADManager.bill(index, () =>
        {
            ADManager._ADManager.budan(index.ToString());
            if (buyCB != null)
                buyCB();
        });
    }

    //关闭.
    public void close()
    {
        if (curLayer)
            curLayer.SetActive(false);
        if (_closeCB != null)
        {
            _closeCB();
            _closeCB = null;
        }
    }
}
