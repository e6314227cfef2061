// Stand-in for the Realistic FPS Prefab parts (asset store) that the mission scripts reach: the
// camera's links to the player and weapons, the player's hit points (passed on to the HUD), weapon
// slots and ammo, the enemy AI flags and the explosive object.
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public GameObject playerObj;
	public GameObject weaponObj;
}

public class FPSPlayer : MonoBehaviour
{
	public WeaponEffects WeaponEffectsComponent;
	public float hitPoints = 100f;
	public float maximumHitPoints = 100f;

	/// <summary>Lowers the hit points; at 0 the player dies and the run is over.</summary>
	public void ApplyDamage(float damage, Transform attacker, bool isMeleeAttack)
	{
		SetHitPoints(hitPoints - damage);
		if (hitPoints <= 0f)
			PlayerPref.IsGameOver = true;
	}

	public void HealPlayer(float healAmt, bool isHungryThirsty = false)
	{
		SetHitPoints(hitPoints + healAmt);
	}

	void SetHitPoints(float value)
	{
		hitPoints = Mathf.Clamp(value, 0f, maximumHitPoints);
		GameObject hud = GameObject.Find("GP_Manager");
		if (hud && hud.GetComponent<GP_manager>())
			hud.GetComponent<GP_manager>().Health(hitPoints);
	}
}

public class WeaponEffects : MonoBehaviour
{
	/// <summary>Plays the explosion; nothing is drawn.</summary>
	public void ExplosionEffect(Vector3 position) { }
}

public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;

	void Start()
	{
		setPrimaryWeapon(PlayerPref.primarygun);
	}

	/// <summary>Weapon numbers sit two slots before their guns in weaponOrder.</summary>
	public void setPrimaryWeapon(int weapon)
	{
		PlayerPref.CurrentGunIndex = weapon + 2;
		PlayerPref.CurrentGun = weaponOrder[weapon + 2];
	}
}

public class WeaponBehavior : MonoBehaviour
{
	public int bulletsLeft;
	public int ammo;
	public int maxAmmo;
}

public class AI : MonoBehaviour
{
	public bool cjAI;
	public int factionNum;
}

public class ExplosiveObject : MonoBehaviour { }
