using UnityEngine;

public class PLC : MonoBehaviour 
{
	public GameObject[] animals;

	public PlayerData pd;

	void Awake()
	{
		pd = GameObject.Find("GameController").GetComponent<PlayerData>();
	}

	public void PlayerDamage(int h)
	{
		pd.ChangeHealth(h);
	}

	public void SoundPlay(string s)
	{
	}
}
