/*
 * Respawns a pickup. After itemGO is deactivated through SetActive(false), a countdown runs:
 * respawnTimerBase seconds the first time, then the base plus up to randomModifier. When it ends,
 * the item reappears. Awake links the item's LootItem back here.
 */
using UnityEngine;

public class SpawnItems : MonoBehaviour {
    public bool doRespawn = true;
    float _respawnTimer;
    public float respawnTimerBase = 90.0f;
    public float randomModifier = 10.0f;
    bool itemTaken;
    public GameObject itemGO;

    void Awake()
    {
        _respawnTimer = respawnTimerBase;

        LootItem li = itemGO.GetComponent<LootItem>();

        if (li != null)
        {
            li.parentSI = this;
        }
    }

	void Update () {
		if (itemTaken && doRespawn)
		{
            _respawnTimer -= Time.deltaTime;
        }

		if (doRespawn && _respawnTimer <= 0)
		{
			_respawnTimer = respawnTimerBase + Random.Range(0.0f, randomModifier);
			SetActive(true);
		}
	}

	public void SetActive(bool on)
	{
		itemGO.SetActive(on);
		itemTaken = !on;
	}
}
