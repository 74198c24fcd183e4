using UnityEngine;

public class rotateTurrel : MonoBehaviour {
	private Vector3 rotator;
	private float speed;

	private Rigidbody rigidbodyL;
	public bool isActive;
	void Start () {
		rotator = new Vector3(0, 1, 0);
		speed = 0.2f;

		rigidbodyL = GetComponent<Rigidbody>();
	}
	
	void Update () {
		if(isActive && rigidbodyL.isKinematic)
		{
			if( transform.localRotation.y < -0.3f || transform.localRotation.y > 0.3f )
			{
				speed = -speed;
			}
			
			transform.Rotate(rotator*speed);
		}
	}
}
