using UnityEngine;

public class WeaponTrigger : MonoBehaviour  {
    public WeaponController weaponController;

    // Use this for initialization
    void Start ()
    {
		if (weaponController == null)
        {
            // Falls back to a WeaponController on this object or its parents.
            weaponController =  GetComponentInParent<WeaponController>();
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //We find the enemies at the collided body when it smite us
    public void OnTriggerEnter (Collider other)
    {
        
        //animal
        if (other.tag == "Animal")
        {
            
            Debug.Log("AGAIN : " + other.gameObject.name);
            // Disabling the trigger at once stops further hits from the same swing.
            weaponController.meleeTrigger.enabled = false;

            //Generate the damage for the enemies
            Debug.Log("ATTACK!!!");

            BotController botController = other.GetComponent<BotController>();

            // Every animal hit loses a flat 5 health whatever the weapon.
            botController.healthCurrent -= 5;

            var enemyAnimalBot = other.GetComponent<AnimalBotController>();
            if (enemyAnimalBot != null)
            {
                // Integer Random.Range excludes the max, so damage 10 yields 5 to 9.
                int randomDamage = Random.Range(weaponController.weapons[weaponController.currentWeaponId].damage / 2, weaponController.weapons[weaponController.currentWeaponId].damage);
                Debug.Log("Animal " + other.gameObject.name + " suffers " + randomDamage + " damage");
            }
            
            //After this, the weapon can swing just once.  And here turns off the weapon trigger. 
            weaponController.meleeTrigger.enabled = false;
            // swingDone marks the swing as spent so it registers once.
            weaponController.weapons[weaponController.currentWeaponId].swingDone = true;

        }else if(other.tag == "Tree")
        {
            Debug.Log("Tree " + other.gameObject.name + " suffers 1 damage");

            // Only the axe damages trees; other weapons pass through without spending the swing.
            if (weaponController.currentWeaponId == (int)WeaponType.Axe)
            {
                TreeController tree = other.GetComponentInParent<TreeController>();

                if (tree != null)
                {
                    tree.ChangeHealth(-1);
                }

                //After this, the weapon can swing just once.  And here turns off the weapon trigger. 
                weaponController.meleeTrigger.enabled = false;
                weaponController.weapons[weaponController.currentWeaponId].swingDone = true;
            }
        }
    }
}
