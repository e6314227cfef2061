/*
 * Runs the in-game shop and notice panels: it buys health or ammo with saved cash or grants them
 * for free, and slides GAui panels in and out to show the result. Paying is done by reading
 * "TotalDoller" from PlayerPrefs, taking off 400, saving it at once, and using iTween to count the
 * cash label down. Opening the health or bullet shop sets Time.timeScale to 0, and closing it sets
 * it back to 1. Short notices slide in, play a sound and schedule their own exit with Invoke.
 * Invoke counts scaled time, so those exits wait while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
public class ExtraItemADs : MonoBehaviour {
    public Canvas m_Canvas;
    public GAui health;
    public GAui Lackofcash;
    public GAui bullets;
    public GAui Cash;
    public GAui AmmoEquiped;
    public GAui armorEquiped;
    public GAui healthEquiped;
    public GAui healthFull;
    public GAui HeadShoot;
    public GAui MagazineFull;
    public GAui FreeGrenade;
    public GAui FreeArmor;
    public GAui EnjoyingWindow;
    public GAui RateusWindow;
    public GAui TextMinesNearby;
    public GAui TextExtraWarning;
    public Text TxtCash;
    public AudioSource counting;
    public AudioSource AudioHeadShoot;
    public AudioSource AudioSwipe;
    public FPSPlayer player;
    public Text TxtAmo;
    public Text TxtAmoPrimary;
    public GameObject LackoffCash_Health;
    public GameObject LackoffCash_Bullet;
    public WeaponBehavior Grenade_amo;
    /// <summary>
    /// Cached in Start and then reused as scratch space by each method that looks up a weapon slot.
    /// </summary>
    private GameObject weaponObj;
    private WeaponBehavior WeaponBehaviorComponent;
    private PlayerWeapons PlayerWeaponsComponent;
    /// <summary>
    /// Calling healthAnimate_out here also sets timeScale to 1, so every scene begins unpaused with
    /// the health panel hidden. PlayerWeapons is found through the weapon object held by the main
    /// camera's CameraControl, and every later weapon lookup depends on it.
    /// </summary>
    void Start()
    {
        healthAnimate_out();
        GUIAnimSystem.Instance.SetGraphicRaycasterEnable(m_Canvas, true);       
        weaponObj = Camera.main.transform.GetComponent<CameraControl>().weaponObj;        
        PlayerWeaponsComponent = weaponObj.GetComponentInChildren<PlayerWeapons>();
    }
    /// <summary>
    /// Turns off automatic GUIAnimSystem playback while this component is enabled, so panels move
    /// only when these methods call them.
    /// </summary>
    void Awake() {
        if (this.enabled == true) {
            GUIAnimSystem.Instance.m_AutoAnimation = false;
        }
    }

    public void healthAnimate_in()  
    {
        Time.timeScale = 0;
        health.MoveIn(GUIAnimSystem.eGUIMove.Self);
    }
    public void healthAnimate_out()
    {
        Time.timeScale = 1;
        health.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }

    public void BulletAnimate_in()
    {
        Time.timeScale = 0;
        bullets.MoveIn(GUIAnimSystem.eGUIMove.Self);
    }

    public void EnjoyingWindwoAnimate_in()
    {
        Debug.Log("enjoying window");
        EnjoyingWindow.MoveIn(GUIAnimSystem.eGUIMove.Self);
    }
    public void EnjoyingWindwoAnimate_out()
    {
        EnjoyingWindow.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }


    public void RateusAnimate_in()
    {
        RateusWindow.MoveIn(GUIAnimSystem.eGUIMove.Self);
    }
    public void RateusAnimate_out()
    {
        RateusWindow.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }


    public void bulletAnimate_out()
    {
        Time.timeScale = 1;
        bullets.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }

    
    /// <summary>
    /// Cancels a pause from Lackofcashw that is still waiting, so closing within that second does
    /// not freeze the game after the panel is gone.
    /// </summary>
    public void lackofcash_out()
    {
        CancelInvoke("delaytimetozero");
        Time.timeScale = 1;
        Lackofcash.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }
    /// <summary>
    /// Swaps the health panel for the lack-of-cash panel, then pauses one second later so the
    /// slide-in can play first.
    /// </summary>
    public void Lackofcashw()
    {
        health.MoveOut(GUIAnimSystem.eGUIMove.Self);
        Lackofcash.MoveIn(GUIAnimSystem.eGUIMove.Self);
        Invoke("delaytimetozero",1.0f);
    }
    void delaytimetozero()
    {
        Time.timeScale = 0;
    }
   
    /// <summary>
    /// Cash is reloaded from PlayerPrefs before the check. If health is already at 100 or more, the
    /// "full" notice shows and nothing is charged. Example: with 1000 saved, the label counts from
    /// 1000 to 600 over one second, while 600 is stored right away.
    /// </summary>
    public void useButon_health()
    {
        PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller");
        if (PlayerPref.Health < 100)
        {
            if (PlayerPref.TotalDoller >= 400)
            {
                counting.Play();
                iTween.ValueTo(gameObject, iTween.Hash("from", PlayerPref.TotalDoller, "to", PlayerPref.TotalDoller - 400, "time", 1.0, "onupdate", "shopCashAnaimation", "oncomplete", "stopsound"));
                PlayerPref.TotalDoller = PlayerPref.TotalDoller - 400;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                healthPick_in();
                player.HealPlayer(100);
            }
            else
            {
                // Picks which lack-of-cash message is visible before the shared panel slides in.
                LackoffCash_Health.SetActive(true);
                LackoffCash_Bullet.SetActive(false);
                Lackofcashw();
            }
        }
        else
        {
            healthfull_in();
        }
    }


    /// <summary>
    /// Fills the primary and secondary weapon slots to maxAmmo and updates both labels. Both slot
    /// indexes are read with an offset of 2 from the stored gun numbers.
    /// </summary>
    public void cjAddBullet()
    {
        weaponObj = PlayerWeaponsComponent.weaponOrder[PlayerPref.primarygun+2];
        WeaponBehaviorComponent = weaponObj.GetComponent<WeaponBehavior>();
        WeaponBehaviorComponent.ammo = WeaponBehaviorComponent.maxAmmo;
        TxtAmoPrimary.text = WeaponBehaviorComponent.ammo + "/" + WeaponBehaviorComponent.maxAmmo;

        weaponObj = PlayerWeaponsComponent.weaponOrder[PlayerPref.secondarygun + 2];
        WeaponBehaviorComponent = weaponObj.GetComponent<WeaponBehavior>();
        WeaponBehaviorComponent.ammo = WeaponBehaviorComponent.maxAmmo;
        TxtAmo.text = WeaponBehaviorComponent.ammo + "/" + WeaponBehaviorComponent.maxAmmo;
    
    }
    /// <summary>
    /// Costs 400 and adds 6 ammo to the current gun. If adding 6 would go past maxAmmo, the gun is
    /// filled to max and the "magazine full" notice shows, with no charge. Example: ammo 4 of max
    /// 12 becomes 10 and costs 400; ammo 10 of max 12 becomes 12 and is free.
    /// </summary>
    public void useButon_Bullet()
    {
        PlayerPref.TotalDoller= PlayerPrefs.GetInt("TotalDoller");
        if (PlayerPref.TotalDoller >= 400)
        {
            weaponObj = PlayerWeaponsComponent.weaponOrder[PlayerPref.CurrentGunIndex];
            WeaponBehaviorComponent = weaponObj.GetComponent<WeaponBehavior>();
            if ((WeaponBehaviorComponent.ammo + 6) > WeaponBehaviorComponent.maxAmmo)
            {
                WeaponBehaviorComponent.ammo = WeaponBehaviorComponent.maxAmmo;
                MagazineFull_in();

            }
            else
            {
                WeaponBehaviorComponent.ammo = WeaponBehaviorComponent.ammo + 6;
                counting.Play();
                iTween.ValueTo(gameObject, iTween.Hash("from", PlayerPref.TotalDoller, "to", PlayerPref.TotalDoller - 400, "time", 1.0, "onupdate", "shopCashAnaimation", "oncomplete", "stopsound"));
                PlayerPref.TotalDoller = PlayerPref.TotalDoller - 400;
                PlayerPrefs.SetInt("TotalDoller", PlayerPref.TotalDoller);
                ammoPick_in();
            }
        }
        else
        {
            LackoffCash_Health.SetActive(false);
            LackoffCash_Bullet.SetActive(true);
            Lackofcashw();
        }
    }
    /// <summary>
    /// Sets the ammo label to bulletsLeft over ammo for the current gun, then shows the "magazine
    /// full" notice.
    /// </summary>
    public void Resetmagzine() 
    {
        weaponObj = PlayerWeaponsComponent.weaponOrder[PlayerPref.CurrentGunIndex];
        WeaponBehaviorComponent = weaponObj.GetComponent<WeaponBehavior>();
        TxtAmo.text = WeaponBehaviorComponent.bulletsLeft + "/" + WeaponBehaviorComponent.ammo;
        MagazineFull_in();
    }
    /// <summary>
    /// iTween calls this every frame of the count-down with the tweened value, truncated to an int,
    /// and slides the cash panel in.
    /// </summary>
    void shopCashAnaimation(float newvalue)
    {
        TxtCash.text = ((int)newvalue).ToString();
        Cash.MoveIn();
    }
    /// <summary>
    /// iTween's oncomplete callback; stops the counting sound once the tween ends.
    /// </summary>
    void           stopsound()
    {
        counting.Stop();
    }
    /// <summary>
    /// Each *_in notice below plays its sound and schedules its matching *_out by name after 3
    /// scaled seconds. Each Invoke string must match its method name exactly.
    /// </summary>
    public void armorPick_in()
    {
        AudioSwipe.Play();
        armorEquiped.MoveIn();
        Invoke("armorPick_out", 3.0f);
    }
    public void armorPick_out()
    {
        armorEquiped.MoveOut();
    }


    public void ammoPick_in()
    {
        AudioSwipe.Play();
        AmmoEquiped.MoveIn();
        Invoke("ammoPick_out", 3.0f);
    }
    public void ammoPick_out() 
    {
        AmmoEquiped.MoveOut();
    }

    public void healthPick_in()
    {
        AudioSwipe.Play();
        healthEquiped.MoveIn();
        Invoke("healthPick_out", 3.0f);
    }
    public void healthPick_out()
    {
      healthEquiped.MoveOut();
    }

    public void healthfull_in()
    {
        AudioSwipe.Play();
        healthFull.MoveIn();
        Invoke("healthFull_out", 3.0f);
    }
    public void healthFull_out()
    {
        healthFull.MoveOut();
    }
   
    public void headshoot_in()
    { 
        AudioHeadShoot.Play();
        HeadShoot.MoveIn();
        Invoke("headshoot_out", 3.0f);
    }
    public void headshoot_out()
    {
        HeadShoot.MoveOut();
    }
    public void MagazineFull_in()
    {
        AudioSwipe.Play();
        MagazineFull.MoveIn();
        Invoke("MagazineFull_out", 3.0f);
    }
    public void MagazineFull_out()
    {
        MagazineFull.MoveOut();
    }
    /// <summary>
    /// Reward path that needs no cash. It heals when health is below 100, otherwise it shows the
    /// "full" notice, and either way it closes both the lack-of-cash and health panels, which sets
    /// timeScale back to 1.
    /// </summary>
    public void HealthAdsByVedioAds()
    {
        if (PlayerPref.Health < 100)
        {
            healthPick_in();
            player.HealPlayer(100);
            lackofcash_out();
            healthAnimate_out();
        }
        else 
        {
            lackofcash_out();
            healthAnimate_out();
            healthfull_in();
        }
    }
    /// <summary>
    /// Reward path that needs no cash. It fills the primary and secondary slots, then applies the
    /// same +6 or fill-to-max rule as useButon_Bullet to the current gun. It closes the shop panels
    /// in both branches.
    /// </summary>
    public void BulletAdsByVedioAds()
    {
        weaponObj = PlayerWeaponsComponent.weaponOrder[PlayerPref.primarygun + 2];
        WeaponBehaviorComponent = weaponObj.GetComponent<WeaponBehavior>();
        WeaponBehaviorComponent.ammo = WeaponBehaviorComponent.maxAmmo;
        TxtAmoPrimary.text = WeaponBehaviorComponent.ammo + "/" + WeaponBehaviorComponent.maxAmmo;
        weaponObj = PlayerWeaponsComponent.weaponOrder[PlayerPref.secondarygun + 2];
        WeaponBehaviorComponent = weaponObj.GetComponent<WeaponBehavior>();
        WeaponBehaviorComponent.ammo = WeaponBehaviorComponent.maxAmmo;
        TxtAmo.text = WeaponBehaviorComponent.ammo + "/" + WeaponBehaviorComponent.maxAmmo;


        weaponObj = PlayerWeaponsComponent.weaponOrder[PlayerPref.CurrentGunIndex];
        WeaponBehaviorComponent = weaponObj.GetComponent<WeaponBehavior>();
        if ((WeaponBehaviorComponent.ammo + 6) > WeaponBehaviorComponent.maxAmmo)
        {
            WeaponBehaviorComponent.ammo = WeaponBehaviorComponent.maxAmmo;
            bulletAnimate_out();
            MagazineFull_in();
            lackofcash_out();
        }
        else
        {
            WeaponBehaviorComponent.ammo = WeaponBehaviorComponent.ammo + 6;
            lackofcash_out();
            bulletAnimate_out();
            ammoPick_in();
        }
    }
    public void FreeGrenade_in()
    {
        AudioSwipe.Play();
        FreeGrenade.MoveIn();
        Invoke("FreeGrenade_out", 3.0f);
    }
    public void FreeGrenade_out()
    {
        FreeGrenade.MoveOut();
    }
    public void MinesNearby_in() 
    {
        AudioSwipe.Play();
        TextMinesNearby.MoveIn();
        Invoke("Minesnearby_out", 3.0f);
    }
    public void Minesnearby_out()
    {
        TextMinesNearby.MoveOut();
    }
    public void ExtraTextShow_in() 
    {
            AudioSwipe.Play();
            TextExtraWarning.MoveIn();
            Invoke("ExtraTextShow_out", 3.0f);
    }
    public void ExtraTextShow_out() 
    {
            TextExtraWarning.MoveOut();

    }
}
