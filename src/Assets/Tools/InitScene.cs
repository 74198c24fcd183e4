using UnityEngine;

public class InitScene : MonoBehaviour
{
	public Object[] prefabs;
	
	void Awake()
	{
		foreach (Object item in prefabs)
		{
			Instantiate(item);
		}
	}
}
