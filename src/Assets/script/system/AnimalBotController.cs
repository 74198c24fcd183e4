/*
 * Walks toward the player on its own height and hits it once every attackDelay seconds when within
 * attackDistance, after BotController's death check. When destroyed, it removes itself from its
 * spawn point's list and from the shared Bots list.
 */
using UnityEngine;

public class AnimalBotController : BotController
{
	public SpawnAnimalBot parentSpawnPoint;
	public bool isActive = true;
	public float speed = 2f;
	public float attackDistance = 1.5f;
	public float attackDelay = 1f;
	public int damage = 5;
	private float attackTimer;

	public void SetActive(bool on)
	{
		isActive = on;
	}

	protected override void Update()
	{
		base.Update();
		if(!isActive || healthCurrent <= 0)
		{
			return;
		}

		if(attackTimer > 0f)
		{
			attackTimer -= Time.deltaTime;
		}

		Vector3 target = GameController.Instance.playerTrf.position;
		// Flattening y keeps the bot from tilting or climbing toward the player's height.
		target.y = transform.position.y;
		Vector3 toTarget = target - transform.position;
		if(toTarget.magnitude > attackDistance)
		{
			transform.LookAt(target);
			transform.position += toTarget.normalized * speed * Time.deltaTime;
		}
		else if(attackTimer <= 0f)
		{
			attackTimer = attackDelay;
			GameController.Instance.playerController.GetHit(damage);
		}
	}

	void OnDestroy()
	{
		if(parentSpawnPoint != null)
		{
			parentSpawnPoint.bots.Remove(gameObject);
		}
		SpawnAnimalBot.Bots.Remove(gameObject);
	}
}
