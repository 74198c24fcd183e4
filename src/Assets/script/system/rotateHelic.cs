using UnityEngine;

public class rotateHelic : MonoBehaviour {
	public float speed;

	void Start () 
	{
		speed = 12f;
	}
	
	void Update () 
	{
		transform.Rotate(0,speed,0);
	}
}
