/*
 * When fired by the player, the shell hurts Animal-tagged bots; otherwise it hurts the Player.
 * Either hit destroys the shell.
 */
using UnityEngine;

public class WGranade : MonoBehaviour
{
	public bool byPlayer;
	public int damage = 30;

	void OnTriggerEnter(Collider other)
	{
		if(byPlayer && other.tag == "Animal")
		{
			other.GetComponent<BotController>().healthCurrent -= damage;
			Destroy(gameObject);
		}
		else if(!byPlayer && other.tag == "Player")
		{
			other.GetComponent<PlayerController>().GetHit(damage);
			Destroy(gameObject);
		}
	}
}
