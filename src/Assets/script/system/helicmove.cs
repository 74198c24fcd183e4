using UnityEngine;

public class helicmove : MonoBehaviour {
	public GameObject currWP;
	public GameObject[] WP;
	public Vector3 force;
	public bool isActive;
	private int i;
	
	void Start () 
	{
		WP = GameObject.FindGameObjectsWithTag("WP");
		currWP = WP[Random.Range(0, WP.Length)];
		this.transform.LookAt(currWP.transform);
	}
	
	void FixedUpdate () 
	{
		if(isActive)
		{
			this.transform.LookAt(currWP.transform);
			if(Time.frameCount % 5 == 1)
			{
				if(currWP != null)
				{
					force = currWP.transform.position - transform.position;
					force.Normalize();
					transform.GetComponent<Rigidbody>().AddForce(force*Random.Range(0, 2), ForceMode.Impulse);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "WP")
		{
			currWP = WP[Random.Range(0, WP.Length)];
		}
	}
}
