/*
 * Button handlers that forward to the LibaoManager singleton to open the shop or a bundle panel,
 * passing null for both arguments of the bundle openers. LibaoManager._libaoManager must be set
 * before any of these buttons is pressed.
 */
using UnityEngine;

public class CanvasButton : MonoBehaviour {


    // Use this for initialization
    void Start()
    {

    }

    //加金币.
    public void jiaJinbi()
    {
        LibaoManager._libaoManager.show_shop();
    }
    //礼包.
    public void libaoLayer()
    {
        LibaoManager._libaoManager.show_libaoLayer();
    }

    public void xinshoulibao()
    {
        LibaoManager._libaoManager.show_xinshoulibao(null,null);
    }

    public void juedilibao()
    {
       LibaoManager._libaoManager.show_juedilibao(null,null);
    }

    public void jueselibao()
    {
        LibaoManager._libaoManager.show_jueselibao(null,null);
    }

    public void similibao()
    {
        LibaoManager._libaoManager.show_similibao(null,null);
    }

    public void shouchonglibao()
    {
        LibaoManager._libaoManager.show_shouchonglibao(null,null);
    }


	// Update is called once per frame
	void Update () {
		
	}
}
