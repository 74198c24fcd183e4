using UnityEngine;

public class LootItem : MonoBehaviour 
{
	public SpawnItems parentSI;
	public ItemType type = ItemType.HealthPack;
	public int healingAmount = 20;
	public int energyAmount = 10;
	public int fulnessAmount = 20;

	public int oxygenAmount;
	public int waterAmount;

	public bool isEventTrigger;
}
