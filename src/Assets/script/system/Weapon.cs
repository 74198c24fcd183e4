/*
 * Drives one weapon held by a player or bot: guns, grenades, melee, bow and fishing rod all go
 * through the same Fire/FireAction path, which branches on weaponType. The canFire flag is the
 * shared gate: each branch clears it while a shot, swing, draw or cast is in progress, and a delay
 * or WeaponRecharge restores it. Update advances the per-frame timers for minigun spin, muzzle
 * fire, melee swing, bow draw, fishing bite and flare. Those timers turn a started action into its
 * result, such as bowIsPulled or the release of the melee trigger. The owning WeaponController
 * (wp) supplies the melee trigger, flare object and attack flag.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour
{
	public Fishing fishing;
	public bool fishIsCaught;
	public float fishTime = 20f;
	public float fishTimer;
	public Transform arrowPlace;
	public Object arrowPrefab;
	public GameObject arrowObject;
	public Arrow arrow;
	private float bowPullTimer;
	public float bowPullTime = 1.0f;
	public bool bowIsPulled;
	public string[] animationStrings = new string[4]{"punch","attack1","attack2", "attackSpear"};
	private float swingTimer;
	public float swingTime = 1.0f;
	public bool swingDone = true;
	public bool isBot;
	public bool hasSound;
	public bool isActive;
	public bool canFire = true;
	public string weaponName;
	public int damage;
	public int weight = 10;
	public int bulletsInMag;
	public int bulletsMag;
	public int bulletsMagSize;
	public float shootDelay;
	public float rechargeDelay;
	public float attackDistance = 100.0f;
	public GameObject weaponObject;
	private AudioSource sound;
	public AudioClip soundFire;
	public AudioClip soundRecharge;
	public WeaponType weaponType;
	public float weaponGranade_force;
	public float weaponGranade_forceH;
	public float weaponGranade_rotation;
	public GameObject bulletPrefab;
	public bool isFlare;
	public WeaponController wp;
	public PlayerController playerController;
	private int flareTime;
	/// <summary>
	/// Scales the random spread of gun rays: each axis gets ±0.25*OFFSET, so an OFFSET of 2 moves
	/// the ray origin up to 0.5 units per axis.
	/// </summary>
	public float OFFSET;
	private float fireBallTime = 0.1f;

	public bool recharging;
	public bool isMiniGun;
	public Transform MiniGun_gun;
	public float MiniGun_speed;
	private float miniGunSpin;

	public bool fireBall;
	public GameObject fireP;
	private float fireBallTimer;


	public Animator animator;
	public AnimationType animationType;
	
	public Rigidbody playerRbody;


	/// <summary>
	/// Caches the audio source and reads the PlayerController from the owning controller. A fishing
	/// rod needs that controller to find the Rigidbody whose movement cancels a catch.
	/// </summary>
	void Start()
	{
		sound = GetComponent<AudioSource>();
		if(wp)
		{
			playerController = wp.GetComponent<PlayerController>();
		}

		if(weaponType == WeaponType.Bow && arrowPrefab == null)
		{
			arrowPrefab = Resources.Load("Prefabs/ArrowPrefab");
		}

		if(weaponType == WeaponType.FishingRod)
		{
			if(playerRbody == null)
			{
				playerRbody = playerController.GetComponent<Rigidbody>();
			}
		}
	}
	
	/// <summary>
	/// Showing the weapon sets the animator's Pose to the enum value. The bow and rod release later
	/// use Pose + 1, so each animation type needs two consecutive pose slots.
	/// </summary>
	public void SetActive(bool on)
	{
		if(on)
		{
			isActive = true;
			if (animator != null)
			{
				animator.SetTrigger("ChangeWeapon");
				animator.SetFloat("Pose", (int)animationType);
				Debug.Log("Chg wp: " + animationType.ToString());
			}
		}
		else
		{
			isActive = false;
		}
		
		if(weaponObject != null)
		{
			weaponObject.SetActive(on);
		}
	}
	
	/// <summary>
	/// Called every frame while fire is held, so canFire is what throttles shots to one per
	/// shootDelay.
	/// </summary>
	public void Fire()
	{
		if(isActive)
		{
			if(canFire)
				StartCoroutine( "FireAction" );
		}
	}
	
	IEnumerator FireAction()
	{
		// Guns and grenades spend one round per shot. After shootDelay, an empty magazine starts
		// the reload coroutine instead of reopening the gate.
		if(bulletsInMag > 0 && (weaponType == WeaponType.Gun || weaponType == WeaponType.Grenade))
		{
			canFire = false;

			if(fireBall)
			{
				fireBallTimer = fireBallTime;
				fireP.transform.Rotate(0,0,Random.Range(0,180));
				fireP.SetActive(true);
			}

			if(hasSound)
			{
				sound.clip = soundFire;
				sound.Play();
			}
			FireType();
			bulletsInMag--;

			yield return new WaitForSeconds(shootDelay);

			if(bulletsInMag == 0)
			{
				StartCoroutine("WeaponRecharge");
				Debug.Log("recharging...");
			}
			else
			{
				canFire = true;
			}
		}
		else if(weaponType == WeaponType.Melee && playerController.playerData.energyCurrent > weight)
		{
			canFire = false;
			if(hasSound)
			{
				sound.clip = soundFire;
				sound.Play();
			}
			FireType();
			playerController.playerData.ChangeEnergy(-weight);
			
			yield return new WaitForSeconds(shootDelay);
			
			canFire = true;
		}
		else if(weaponType == WeaponType.Bow && bulletsInMag > 0)
		{
			if(bowIsPulled)
			{
				arrow.Shoot();
				bowIsPulled = false;
				if(hasSound)
				{
					sound.clip = soundFire;
					sound.Play();
				}
				if (animator != null)
				{
					animator.SetTrigger("Attack");
					animator.SetFloat("Pose", (int)animationType + 1);
					Debug.Log("1");
				}

				bulletsInMag--;
				
				yield return new WaitForSeconds(shootDelay);
				
				if(bulletsInMag == 0)
				{
					StartCoroutine("WeaponRecharge");
					Debug.Log("recharging...");
				}
				else
				{
					canFire = true;
				}
			}
			else
			{
				// The arrow is parented to arrowPlace and zeroed locally, so it follows the bow
				// while drawn until Arrow.Shoot takes over.
				arrowObject = Instantiate(arrowPrefab, arrowPlace.position, arrowPlace.rotation) as GameObject;
				arrowObject.transform.parent = arrowPlace;
				arrowObject.transform.localPosition = Vector3.zero;
				arrowObject.transform.localRotation = Quaternion.identity;
				arrow = arrowObject.GetComponentInChildren<Arrow>();

				// Blocking canFire here keeps held fire from nocking more arrows. ReleaseBow
				// bypasses this gate to shoot.
				canFire = false;
				if(hasSound)
				{
					sound.clip = soundFire;
					sound.Play();
				}
				if (animator != null)
				{
					animator.SetTrigger("Attack");
					animator.SetFloat("Pose", (int)animationType);
					Debug.Log("2");
				}
				bowPullTimer = bowPullTime;
			}
		}
		else if(weaponType == WeaponType.FishingRod)
		{
			if(bowIsPulled)
			{
				//Take fish
				if(fishIsCaught)
				{
					Debug.Log("Fish is caught!!!");
					LootItem fish = gameObject.AddComponent<LootItem>();
					fish.type = ItemType.Fish;
					wp.gameController.LootTheItem(fish);
					fishIsCaught = false;
				}

				bowIsPulled = false;
				if(hasSound)
				{
					sound.clip = soundFire;
					sound.Play();
				}
				if (animator != null)
				{
					animator.SetTrigger("Attack");
					animator.SetFloat("Pose", (int)animationType + 1);
					Debug.Log("3");
				}
				canFire = true;

				fishing.tipCollider.enabled = false;
			}
			else
			{
				canFire = false;
				if(hasSound)
				{
					sound.clip = soundFire;
					sound.Play();
				}
				if (animator != null)
				{
					animator.SetTrigger("Attack");
					animator.SetFloat("Pose", (int)animationType);
					Debug.Log("4");
				}
				bowPullTimer = bowPullTime;
				// The bite countdown in Update runs only while fishTimer is positive, so clearing
				// it here means no catch is pending on a fresh cast.
				fishTimer = 0;

				fishing.tipCollider.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Runs FireAction only once the draw has completed. Letting go earlier leaves the arrow or
	/// cast waiting.
	/// </summary>
	public void ReleaseBow()
	{
		if(bowIsPulled)
			StartCoroutine( "FireAction" );
	}

	/// <summary>
	/// Fills the magazine without spending a spare magazine; bulletsMag only has to be nonzero.
	/// </summary>
	public void WeaponFix()
	{
		if(bulletsMag > 0)
		{
			bulletsInMag = bulletsMagSize;
			if (gameObject.name == "w4")
			{
				 Debug.LogError("bulletsInMag");
			}
		}
	}

	public void WeaponRechargeNow()
	{
		if(bulletsMag > 0)
		{
			bulletsMag--;
			canFire = true;
			bulletsInMag = bulletsMagSize;
			Debug.LogError("Recharged!!!");
		}
	}

	/// <summary>
	/// Dips the weapon down and back up in two loops. Each loop steps rechargeDelay/10 in count but
	/// waits rechargeDelay/20, so rechargeDelay must be positive. With rechargeDelay 2, each loop
	/// takes about 5 steps of 0.05 units and 0.1 s, about 1 s in all.
	/// </summary>
	IEnumerator WeaponRecharge()
	{
		canFire = false;
		recharging = true;
		
		if(hasSound)
		{
			sound.clip = soundRecharge;
			sound.Play();
		}

		Vector3 pos = transform.localPosition;
		for(float i = 0; i < rechargeDelay/2; i+=rechargeDelay/10)
		{
			transform.localPosition += new Vector3(0, -0.05f*rechargeDelay/2, 0);
			yield return new WaitForSeconds( rechargeDelay/20 );
		}
		for(float i = 0; i < rechargeDelay/2; i+=rechargeDelay/10)
		{
			transform.localPosition += new Vector3(0, 0.05f*rechargeDelay/2, 0);
			yield return new WaitForSeconds( rechargeDelay/20 );
		}
		// Restores the saved position so that float rounding in the steps leaves no drift.
		transform.localPosition = pos;

		// With no spare magazines left, canFire stays false and the weapon can no longer fire.
		if(bulletsMag > 0)
		{
			bulletsMag--;
			canFire = true;
			bulletsInMag = bulletsMagSize;

			recharging = false;
		}
	}

	void Update()
	{
		// Weapon timers stop while the game is paused through timeScale. The flare countdown below
		// still runs.
		if(Time.timeScale > 0)
		{
			if(isActive)
			{
				if(isMiniGun)
				{
					// Spin decays by 1.5% per frame and is capped at MiniGun_speed degrees per
					// frame. Each shot adds 1.75, so sustained fire spins it up.
					miniGunSpin *= 0.985f;
					if(miniGunSpin > MiniGun_speed)
						miniGunSpin = MiniGun_speed;
					MiniGun_gun.Rotate(0, miniGunSpin, 0);
				}

				if(fireBall)
				{
					if(fireBallTimer>0)
					{
						fireBallTimer -= Time.deltaTime;
						if(fireBallTimer <= 0)
						{
							fireP.SetActive(false);
						}
					}
				}

				if(weaponType == WeaponType.Melee)
				{
					// While the swing timer runs, the controller is flagged as attacking. When the
					// timer ends, the flag clears, the swing is marked done and the melee trigger
					// is switched off.
					if(swingTimer > 0)
					{
						swingTimer -= Time.deltaTime;
						if(wp.isAttacking == false && swingDone == false)
						{
							wp.isAttacking = true;
						}
					}
					else if(wp.isAttacking == true)
					{
						wp.isAttacking = false;
						swingDone = true;
						wp.SwitchMeleeTrigger(false);
					}
				}

				if(weaponType == WeaponType.Bow && bowPullTimer > 0)
				{
					bowPullTimer -= Time.deltaTime;
					if(bowPullTimer <= 0)
					{
						bowIsPulled = true;
					}
				}

				if(weaponType == WeaponType.FishingRod)
				{
					if(bowPullTimer > 0)
					{
						bowPullTimer -= Time.deltaTime;
						if(bowPullTimer <= 0)
						{
							bowIsPulled = true;
						}
					}

					if(bowIsPulled && fishTimer > 0)
					{
						// Moving the player faster than sqrt(0.1) units per second loses the fish
						// and reels in at once.
						if(playerRbody.velocity.sqrMagnitude > 0.1f)
						{
							fishIsCaught = false;
							ReleaseBow();
						}

						fishTimer -= Time.deltaTime;
						if(fishTimer <= 0)
						{
							fishIsCaught = true;
							ReleaseBow();
						}
					}
				}
			}
		}
		if(isFlare)
		{
			// Counts frames, not seconds: a hit sets 10, so the flare object hides about ten
			// frames after the last flare hit.
			if(flareTime>0){flareTime--;}
			else
			{
				if(wp.fireFlare.activeSelf)
				{
					wp.fireFlare.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Carries out one shot by weapon type. Guns raycast, melee arms the controller's trigger for
	/// swingTime, and grenades spawn a physics projectile.
	/// </summary>
	void FireType()
	{
		if (animator != null)
			{
				animator.SetTrigger("Attack");
				animator.SetFloat("Pose", (int)animationType);
			}
		if(weaponType == WeaponType.Gun)
		{
			if(isMiniGun)
			{
				miniGunSpin += 1.75f;
			}

			float ox = Random.Range(-0.25f, 0.25f)*OFFSET;
			float oy = Random.Range(-0.25f, 0.25f)*OFFSET;
			float oz = Random.Range(-0.25f, 0.25f)*OFFSET;
			Vector3 o = new Vector3(ox, oy, oz);

			// The ray starts 0.25 units in front of the weapon, shifted by the random spread, and
			// points straight forward.
			Ray r = new Ray(transform.position + transform.forward*0.25f + o, transform.forward);

			RaycastHit hit;
			
			if(Physics.Raycast( r, out hit, attackDistance ))
			{
				Debug.DrawLine(r.origin, hit.point, Color.red, 0.1f);
				if(isBot)
				{
					if(hit.collider.tag == "Player")
					{
						// Int Random.Range excludes the upper bound: damage 10 deals 5 to 9.
						hit.transform.GetComponent<PlayerController>().GetHit(Random.Range(damage/2, damage));
					}
					else if(isFlare)
					{
						flareTime = 10;
						if(!wp.fireFlare.activeSelf){wp.fireFlare.SetActive(true);}
						wp.fireFlare.transform.position = hit.point;
					}
				}
				else
				{
					if(hit.collider.tag == "Animal")
					{
						Debug.Log("ATTACK!!!");
						// A player's hit on an animal also opens a melee swing window besides
						// subtracting 5 health directly.
						wp.meleeTrigger.enabled = true;
						swingTimer = swingTime;
						swingDone = false;
						hit.transform.GetComponent<BotController>().healthCurrent -= 5;
					}
					else if(isFlare)
					{
						flareTime = 10;
						if(!wp.fireFlare.activeSelf){wp.fireFlare.SetActive(true);}
						wp.fireFlare.transform.position = hit.point;
					}
				}
			}
		}
		else if(weaponType == WeaponType.Melee)
		{
			wp.meleeTrigger.enabled = true;
			swingTimer = swingTime;
			swingDone = false;
			Debug.Log("ASD");
		}
		else if(weaponType == WeaponType.Grenade)
		{
			Debug.Log ("granade");
			GameObject bullet = Instantiate( bulletPrefab, transform.position + transform.forward * 1.0f, transform.rotation)as GameObject;
			// Launch force is forward*weaponGranade_force plus an upward 0.5*weaponGranade_forceH.
			bullet.GetComponent<Rigidbody>().AddForce(transform.forward*weaponGranade_force + new Vector3(0, 0.5f, 0)*weaponGranade_forceH);
			bullet.tag = "PlayerBullet";
			if(weaponGranade_rotation != 0)
			{
				float dx = Random.Range(-1f, 1f)*weaponGranade_rotation;
				float dy = Random.Range(-1f, 1f)*weaponGranade_rotation;
				float dz = Random.Range(-1f, 1f)*weaponGranade_rotation;
				
				bullet.GetComponent<Rigidbody>().AddTorque(new Vector3(dx, dy, dz));
			}
			// Aims the grenade at a point 5 units ahead along the weapon's forward axis.
			bullet.transform.LookAt(transform.forward*5+transform.position);
			if(isBot == false){bullet.GetComponent<WGranade>().byPlayer = true;}
		}
	}
}
