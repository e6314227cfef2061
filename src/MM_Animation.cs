/*
 * Switches the main menu between its panels by sliding GAui panels in and out and recording the
 * open screen in status. Each transition moves the outgoing panel out and the incoming one in.
 * Some transitions also make an ad call with a screen-specific number when ADManager._ADManager
 * exists. Update maps Escape to the matching return transition, or to quitting from the menu, so
 * every transition must set status for Escape to work.
 */
using UnityEngine;


public class MM_Animation : MonoBehaviour {
	
	public Canvas m_Canvas;
		//menu
		public GAui MainMenu; // 0
	public GAui Store; // 1
	public GAui Shop; // 2
	public GAui Quest; // 3
	public GAui LevelSelection; // 4
	public GAui Score; // 5
	public GAui Setting; // 6
	public GAui QuestMedal; // 7
	public GAui ShopMedal; // 8
	public GAui ShopCash; // 9
	public GAui Loading;//10
	public GAui Qiandao;
	public GAui ChijiLayer;
	public GameObject Fire;
  	public GAui baoxiangLayer;
  	public GameObject Exit_window;
    /// <summary>
    /// Holds the open screen. Values are compared case-sensitively in Update, so "setting" must
    /// stay lowercase in both places.
    /// </summary>
    string status = "Menu";
	void Awake() {
		if(enabled) {
			GUIAnimSystem.Instance.m_AutoAnimation=false;
		}
		// Opening the shop here, before Start, makes status "Shop", so Start skips the main menu
		// slide-in. The flag is cleared so this only happens once.
		if (PlayerPref.isGoWeaponShop) {
			PlayerPref.isGoWeaponShop=false;
			MenuToShop();
		}


	}
	void Update() {
		// Escape does nothing in the loading, qiandao, chiji and baoxiang states because there is
		// no case for them here.
		if(Input.GetKeyUp(KeyCode.Escape)) {
            switch (status) {
            case "Menu":
				ADManager._ADManager.quitGame ();            	
				break;

            case "Levelselection":
            	LevelSelectionToMenu();
            	break;
            case "Shop":
				// Leaving the shop runs MM_manager.ShoptoMenu as well as the panel transition.
				gameObject.GetComponent<MM_manager>().ShoptoMenu();
            	ShopToMenu();
            	break;
            case "Score":
            	ScoreToMenu();
            	// Returning from score, store, quest or settings also reactivates Fire; the shop
            	// and level-selection paths leave it as it is.
            	Fire.SetActive(true);
            	break;
            case "Store":
				StoreToMenu();
				Fire.SetActive(true);
            	break;
            case "Quest":
				QuestToMenu();
				Fire.SetActive(true);
            	break;
            case "setting":
				SettingToMenu();
				Fire.SetActive(true);
            	break;

            }
        
		}
    }
	// Use this for initialization
	void Start () {

		// Awake may already have opened the shop; the menu then stays out.
		if (status == "Menu")
			MainMenu.MoveIn (GUIAnimSystem.eGUIMove.Self);
		GUIAnimSystem.Instance.SetGraphicRaycasterEnable(m_Canvas, true);
		
		// The ad call is skipped when no ADManager instance exists.
		if(ADManager._ADManager)
			ADManager._ADManager.chaping(1);

	}
	

	public void MenuToLevelSelection() {
		status = "Levelselection";
		MainMenu.MoveOut (GUIAnimSystem.eGUIMove.Self);
		LevelSelection.MoveIn (GUIAnimSystem.eGUIMove.Self);
		if(ADManager._ADManager)
			ADManager._ADManager.chaping(3);
	}
	public void LevelSelectionToMenu() {
		status = "Menu";
		MainMenu.MoveIn(GUIAnimSystem.eGUIMove.Self);
		LevelSelection.MoveOut(GUIAnimSystem.eGUIMove.Self);
	}

	public void MenuToShop() {
		status = "Shop";
		MainMenu.MoveOut (GUIAnimSystem.eGUIMove.Self);
		Shop.MoveIn (GUIAnimSystem.eGUIMove.Self);
		
		if(ADManager._ADManager)
			ADManager._ADManager.chaping(5);

	}
	public void MenuToScore() {
		status = "Score";
		MainMenu.MoveOut (GUIAnimSystem.eGUIMove.Self);
		Score.MoveIn (GUIAnimSystem.eGUIMove.Self);
	}
	public void MenuToStore() {
		status = "Store";
		MainMenu.MoveOut (GUIAnimSystem.eGUIMove.Self);
		Store.MoveIn (GUIAnimSystem.eGUIMove.Self);
	}
	public void MenuToQuest() {
		status = "Quest";
		MainMenu.MoveOut (GUIAnimSystem.eGUIMove.Self);
		Quest.MoveIn (GUIAnimSystem.eGUIMove.Self);
	}
	/// <summary>
	/// MainMenu is not moved out, so Setting slides in over it; SettingToMenu likewise only moves
	/// Setting out.
	/// </summary>
	public void MenuToSetting() {
		status = "setting";
		Setting.MoveIn (GUIAnimSystem.eGUIMove.Self);
		if(ADManager._ADManager)
			ADManager._ADManager.chaping(8);
	}

    public void MenuToLoading()
    {
		status = "loading";
		MainMenu.MoveOut(GUIAnimSystem.eGUIMove.Self);
		Loading.MoveIn(GUIAnimSystem.eGUIMove.Self);
		if(ADManager._ADManager)
			ADManager._ADManager.chaping(4);

	}
    public void MenuToQiandao()
    {
		status = "qiandao";
		MainMenu.MoveOut(GUIAnimSystem.eGUIMove.Self);
		Qiandao.MoveIn(GUIAnimSystem.eGUIMove.Self);

	}

    public void MenuToChijiLayer()
    {
		status = "chiji";
		MainMenu.MoveOut(GUIAnimSystem.eGUIMove.Self);
		ChijiLayer.MoveIn(GUIAnimSystem.eGUIMove.Self);

	}
    public void MenuTobaoxiang()
    {
          status = "baoxiang";
          MainMenu.MoveOut(GUIAnimSystem.eGUIMove.Self);
          baoxiangLayer.MoveIn(GUIAnimSystem.eGUIMove.Self);

    }
    public void BaoxiangToMenu()
    {
		status = "Menu";
		MainMenu.MoveIn(GUIAnimSystem.eGUIMove.Self);
		baoxiangLayer.MoveOut(GUIAnimSystem.eGUIMove.Self);
	}
  public void chijiToMenu()
  {
		status = "Menu";
		MainMenu.MoveIn(GUIAnimSystem.eGUIMove.Self);
		ChijiLayer.MoveOut(GUIAnimSystem.eGUIMove.Self);

	}

  public void QiandaoToMenu()
  {
		status = "Menu";
		MainMenu.MoveIn(GUIAnimSystem.eGUIMove.Self);
		Qiandao.MoveOut(GUIAnimSystem.eGUIMove.Self);

	}
	public void ShopToMenu() {
		status = "Menu";
		MainMenu.MoveIn (GUIAnimSystem.eGUIMove.Self);
		Shop.MoveOut (GUIAnimSystem.eGUIMove.Self);
	}
	public void StoreToMenu() {
		status = "Menu";
		MainMenu.MoveIn (GUIAnimSystem.eGUIMove.Self);
		Store.MoveOut (GUIAnimSystem.eGUIMove.Self);
	}
	/// <summary>
	/// MainMenu stays out here; Escape from Store then runs StoreToMenu, which brings it back.
	/// </summary>
	public void ShopToStore() {
		status = "Store";
		Store.MoveIn (GUIAnimSystem.eGUIMove.Self);
		Shop.MoveOut (GUIAnimSystem.eGUIMove.Self);
	}
	public void QuestToMenu() {
		status = "Menu";
		MainMenu.MoveIn(GUIAnimSystem.eGUIMove.Self);
		Quest.MoveOut(GUIAnimSystem.eGUIMove.Self);
	}
	public void ScoreToMenu() {
		status = "Menu";
		MainMenu.MoveIn(GUIAnimSystem.eGUIMove.Self);
		Score.MoveOut(GUIAnimSystem.eGUIMove.Self);
	}
	public void SettingToMenu() {
		status = "Menu";
		Setting.MoveOut(GUIAnimSystem.eGUIMove.Self);
	}

	public void QuestMedalA() {
		
	}

	public void ShopCashA() {
		
	}
	
	public void ShopMedalA() {
		
	}
}
