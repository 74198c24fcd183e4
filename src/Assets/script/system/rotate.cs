using UnityEngine;

public class rotate : MonoBehaviour 
{
	private float a;
	private int i;
	void Start () 
	{
		transform.Rotate(0,1,0);
		a = 1;
	}
	
	void Update () 
	{
		transform.Rotate(0,1,0);
		transform.Translate(new Vector3(0,a,0)*Time.deltaTime*0.25f);
		
		if(Time.frameCount % 10 == 1)
		{
			a*=(-1);
		}
	}
}
