/*
 * Owns a character's set of Weapon components and the touch UI around them. It routes held fire to
 * the current weapon, swaps weapons, shapes the melee trigger, and opens and closes the paused
 * weapon panel. For non-bots, Awake links each weapon back to this controller and fills magazines
 * for indices 0–6. Start then prepares the shared "GlobalFire" flare used by weapon 4.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
	public GameController gameController;
	public GameObject weaponsPanel, btnWeapon, btnWeaponHide, btnPause, btnFire, btnJump;
	public bool isAttacking;
	public bool isBot;
	public Weapon[] weapons;
	public int defaultWeaponId;
	public Transform arm, armRotator;
	public int currentWeaponId;
	
	void Awake()
	{
		if(isBot == false)
		{
			weapons[0].WeaponFix();
			weapons[1].WeaponFix();
			weapons[2].WeaponFix();
			weapons[3].WeaponFix();
			weapons[4].WeaponFix();
			weapons[5].WeaponFix();
			weapons[6].WeaponFix();
			
			foreach(Weapon w in weapons)
			{
				w.wp = this;
			}
		}
	}
	
	/// <summary>
	/// Looks up the "GlobalFire" object by name and hides it. Weapon 4 is marked as the flare
	/// weapon that shows it at ray hit points.
	/// </summary>
	void Start()
	{
		if(isBot == false)
		{
			fireFlare = GameObject.Find("GlobalFire");
			fireFlare.SetActive(false);
			weapons[4].isFlare = true;
		}
	}
	
	public bool isFire;
	public GameObject fireFlare;
	public Collider meleeTrigger;
	void Update()
	{
		if(isFire)
		{
			Fire();
		}
	}
	
	/// <summary>
	/// Releasing fire triggers ReleaseBow, which shoots a drawn arrow or reels in a cast rod.
	/// </summary>
	public void SetFire(bool on)
	{
		isFire = on;
		if(!on)
		{
			weapons[currentWeaponId].ReleaseBow();
		}
	}
	
	public void Fire()
	{
		weapons[currentWeaponId].Fire();
		// Only weapon ids 8 and 6 show an ammo readout, as rounds in magazine / spare magazines.
		if(currentWeaponId == 8)
		{
			textWeapon.text = wPistol.bulletsInMag.ToString() + " / " + wPistol.bulletsMag.ToString();
		}
		else if(currentWeaponId == 6)
		{
			textWeapon.text = wSvd.bulletsInMag.ToString() + " / " + wSvd.bulletsMag.ToString();
		}
		else
		{
			textWeapon.text = "";
		}
	}

	public Sprite spFire1;
	public Sprite spFire2;

	public UnityEngine.UI.Image imgBtnFire;
	public Weapon wPistol;
	public Weapon wSvd;

	public GameObject goWeapon;
	public UnityEngine.UI.Text textWeapon;

	/// <summary>
	/// Aims the arm at a point, then zeroes its roll so only pitch and yaw remain.
	/// </summary>
	public void ArtTo(Vector3 point)
	{
		arm.LookAt(point);
		float x = arm.rotation.eulerAngles.x;
		float y = arm.rotation.eulerAngles.y;
		arm.rotation = Quaternion.Euler(new Vector3(x, y, 0));
	}
	
	public void SwitchMeleeTrigger(bool on)
	{
		meleeTrigger.enabled = on;
	}
	
	public void ChangeWeaponTo(int id)
	{
		weapons[currentWeaponId].SetActive(false);
		weapons[id].SetActive(true);
		
		if(weapons[id].weaponType == WeaponType.Melee)
		{
			BoxCollider box = meleeTrigger as BoxCollider;
			// The melee box is attackDistance deep and centred at (attackDistance-1)/2. For
			// example, a distance of 3 gives a centre of 1 and spans z from -0.5 to 2.5.
			Vector3 size = new Vector3(box.size.x, box.size.y, weapons[id].attackDistance);
			box.size = size;
			size.Set(0, 0, (weapons[id].attackDistance-1)/2);
			box.center = size;
		}

		currentWeaponId = id;
		if(currentWeaponId == 8)
		{
			textWeapon.text = wPistol.bulletsInMag.ToString() + " / " + wPistol.bulletsMag.ToString();
		}
		else if(currentWeaponId == 6)
		{
			textWeapon.text = wSvd.bulletsInMag.ToString() + " / " + wSvd.bulletsMag.ToString();
		}
		else
		{
			textWeapon.text = "";
		}
		CloseInventory();
	}
	
	/// <summary>
	/// Only acts while the panel is open: it restores the HUD buttons and unpauses the game.
	/// </summary>
	public void CloseInventory()
	{
		if(weaponsPanel.activeSelf)
		{
			btnPause.SetActive(true);
			btnWeapon.SetActive(true);
			btnFire.SetActive(true);
			btnJump.SetActive(true);
			
			gameController.SetPause(false);
			weaponsPanel.SetActive(false);
			btnWeaponHide.SetActive(false);
		}
	}
	
	public void ChangeWeaponToZERO()
	{
		for(int i=0; i<weapons.Length; i++)
		{
			weapons[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Loot colliders entering or leaving this trigger are reported to the game controller as in or
	/// out of range.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		if(other.tag == "Loot")
		{
			gameController.ProcessLoot(other, true);
			Debug.Log("Loot is in range");
		}
	}

	public void OnTriggerExit(Collider other) {
		if(other.tag == "Loot")
		{
			gameController.ProcessLoot(other, false);
			Debug.Log("Lost loot range");
		}
	}

	public void SwitchWeaponGUI()
	{
		if(weaponsPanel.activeSelf)
		{
			CloseInventory();
		}
		else
		{
			btnPause.SetActive(false);
			btnWeapon.SetActive(false);
			btnFire.SetActive(false);
			btnJump.SetActive(false);
			
			gameController.SetPause(true);
			weaponsPanel.SetActive(true);
			btnWeaponHide.SetActive(true);
		}
	}
}
