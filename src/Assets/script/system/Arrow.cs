/*
 * An arrow stays kinematic and harmless until Shoot unparents it and sends it along its forward
 * axis; after that, an Animal-tagged collider loses damage health and the arrow is destroyed.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	public float speed = 30f;
	public int damage = 25;
	private bool shot;

	public void Shoot()
	{
		shot = true;
		transform.SetParent(null);
		Rigidbody rb = GetComponent<Rigidbody>();
		rb.isKinematic = false;
		rb.velocity = transform.forward * speed;
	}

	void OnTriggerEnter(Collider other)
	{
		if(shot && other.tag == "Animal")
		{
			other.GetComponent<BotController>().healthCurrent -= damage;
			Destroy(gameObject);
		}
	}
}
