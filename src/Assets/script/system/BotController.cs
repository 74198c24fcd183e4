/*
 * Once healthCurrent is at or below zero, Update counts the kill under botType, refreshes the
 * mission text and destroys the bot.
 */
using UnityEngine;

public class BotController : MonoBehaviour
{
	public int healthCurrent = 100;
	public BotType botType;

	protected virtual void Update()
	{
		if(healthCurrent <= 0)
		{
			Death();
		}
	}

	protected virtual void Death()
	{
		GameController.Instance.playerData.counterKilled[(int)botType]++;
		GameController.Instance.playerController.UpdMissionGUI();
		Destroy(gameObject);
		enabled = false;
	}
}
