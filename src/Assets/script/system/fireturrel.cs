using UnityEngine;

public class fireturrel : MonoBehaviour {
	public GameObject bulletPrefab;

	public float weaponGranade_force;
	public float weaponGranade_forceH;
	public float weaponGranade_rotation;


	public bool canFire;
	public Transform firepoint;

	private int i;
	public bool isActive;

	void Start () {
		canFire = true;
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player" && canFire)
		{
			firepoint.parent.LookAt(col.gameObject.transform);

			Debug.Log("Fire");
			GameObject bullet = Instantiate( bulletPrefab, firepoint.position + firepoint.forward * -10.0f, this.transform.rotation)as GameObject;
			bullet.GetComponent<Rigidbody>().AddForce(firepoint.forward * weaponGranade_force*(-1) + new Vector3(0, 0.5f, 0)*weaponGranade_forceH);
			
			if(weaponGranade_rotation != 0 )
			{
				float dx = Random.Range(-1f, 1f)*weaponGranade_rotation;
				float dy = Random.Range(-1f, 1f)*weaponGranade_rotation;
				float dz = Random.Range(-1f, 1f)*weaponGranade_rotation;
				
				bullet.GetComponent<Rigidbody>().AddTorque(new Vector3(dx, dy, dz));
			}
			
			bullet.transform.LookAt(firepoint.forward*5+firepoint.position);

			canFire = false;

			i = 40;
		}
	}
	
	void Update () 
	{
		if(isActive)
		{

			if(transform.parent.GetComponent<Rigidbody>().isKinematic)
			{
				i--;
				if( i <= 0 && canFire == false)
				{
					canFire = true;
				}
			}
			else
			{
				canFire = false;
				Destroy(transform.GetComponent<Rigidbody>());
			}
		}
	}
}
