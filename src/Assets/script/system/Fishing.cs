/*
 * While the tip collider is enabled and touches an object named Water, it sets the weapon's
 * fishTimer to fishTime.
 */
using UnityEngine;

public class Fishing : MonoBehaviour
{
	public Collider tipCollider;
	public Weapon weapon;

	void Awake()
	{
		if(tipCollider == null)
		{
			tipCollider = GetComponent<Collider>();
		}
		if(weapon == null)
		{
			weapon = GetComponentInParent<Weapon>();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(tipCollider.enabled && other.gameObject.name == "Water")
		{
			weapon.fishTimer = weapon.fishTime;
		}
	}
}
