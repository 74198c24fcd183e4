/*
 * A tree adds each health change; at zero or below it becomes Wood loot, is looted, then
 * destroyed.
 */
using UnityEngine;

public class TreeController : MonoBehaviour
{
    public int health = 3;

    public void ChangeHealth(int amount)
    {
        health += amount;
        if (health <= 0)
        {
            LootItem wood = gameObject.AddComponent<LootItem>();
            wood.type = ItemType.Wood;
            GameController.Instance.LootTheItem(wood);
            Destroy(gameObject);
        }
    }
}
