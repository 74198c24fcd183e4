using UnityEngine;

public class helicfire : MonoBehaviour {
	public GameObject bulletPrefab;
	
	public float weaponGranade_force;
	public float weaponGranade_forceH;
	public float weaponGranade_rotation;

	public bool canFire;
	public Transform firepoint;

	private int i;
	public bool isActive;
	public Vector3 force;
	
	void Start () {
		canFire = true;
		isActive = true;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player" && canFire)
		{
			Debug.Log("Fire");
			GameObject bullet = Instantiate( bulletPrefab, firepoint.position + firepoint.forward * -10.0f, this.transform.rotation)as GameObject;
			force = col.gameObject.transform.position - transform.position;
			force.Normalize();
			bullet.transform.GetComponent<Rigidbody>().AddForce(force * Random.Range(10, 50), ForceMode.Impulse);
			
			canFire = false;
			
			i = 40;
		}
	}
	
	void Update () 
	{
		if(isActive)
		{
			i--;
			Debug.Log("CanFire");
			if( i <= 0 && canFire == false)
			{
				canFire = true;
			}
		}
	}
}
