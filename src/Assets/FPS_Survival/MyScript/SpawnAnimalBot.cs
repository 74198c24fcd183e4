using System.Collections.Generic;
using UnityEngine;

// This script spawns Bots depending on player position
public class SpawnAnimalBot : MonoBehaviour {
    Transform pl;
	public List<GameObject> bots;	// List of all bots in this Spawn Point

    /// <summary>
    /// Shared by all spawn points and created on first use. Only ProcessAnimal adds to it, so
    /// spawned fish never count toward max.
    /// </summary>
    static List<GameObject> _bots;	// List of all bots
	public static List<GameObject> Bots {
		get {
			if (_bots == null) {
				_bots = new List<GameObject>();
			}
			return _bots;
		}
	}

    public float waterLevel;
    bool isFish;

	public string playerObjectName = "FPSController";	// Player Object Name
	public string waterObjectName = "Water";	// Water Object Name
    public float dhi = 180f;	// The greatest distance to Player
	public float dlow = 70f;	// The least distance to Player
	public int max = 7;	// Maximum Bots in this Spawn Point
	public float timer = 1.0f;	// Timer in seconds for bot check & respawn
	public int randomRange = 60;	// Random.Range(0, randomRange)

    public string fishPrefabName = "BotFish";	// Bots prefab name to spawn
	public string[] prefabNames = new string[]{"BotBoar", "BotWolf"};	// Bots prefab name to spawn

	float d;	// distance
    float md;   // mins distance from other bots
	float t;	// timer
	GameObject g;
	int rnd;	// random

    public bool isHuman;    // for future updates

	void Awake () {
		try {
			// GameObject.Find returns null for a missing name; .transform then throws, and this
			// catch leaves pl null.
			pl = GameObject.Find(playerObjectName).transform;
		} catch (System.Exception e) {
			Debug.LogError("SpawnBot.cs -> playerObjectName is set wrong.\nmsg:\n" + e.Message);
		}
		bots = new List<GameObject>();

		Destroy(GetComponent<MeshRenderer>());	// no mesh needed
		Destroy(GetComponent<MeshFilter>());	// no mesh needed

        GameObject waterGO = GameObject.Find(waterObjectName);

        if (waterGO != null)
        {
            waterLevel = waterGO.transform.position.y;

            // A spawn point below the Water object's height spawns fish. With no Water object it
            // always spawns land animals.
            if (transform.position.y < waterLevel)
            {
                isFish = true;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
		// Checks once every timer seconds. t is reset to 0, so any overshoot past timer is
		// dropped.
		t += Time.deltaTime;
		if (t > timer) {
			t = 0;

            if (isFish)
            {
                ProcessFish();
            }
            else
            {
                ProcessAnimal();
            }
        }
	}

    void ProcessFish()
    {
        // Random.Range(int, int) excludes its max, so each check spawns with a 1 in (randomRange -
        // 1) chance: 1 in 59 with 60.
        rnd = Random.Range(1, randomRange);
        if (rnd == 1)
        {
            d = Vector3.Distance(pl.position, transform.position);
            // Spawns only while the player is within the ring between dlow and dhi.
            if (d < dhi && d > dlow)
            {
                int alen = bots.Count;
                int blen = SpawnAnimalBot.Bots.Count;
                if (blen < max)
                {   // Check total bot amount at scene
                    // Finds the nearest own bot, ignoring any within 0.001 of the point. A new bot
                    // appears only if that bot is over 8 units away. With no bots, md stays 99999
                    // and the spawn goes ahead.
                    md = 99999f;
                    for (int i = 0; i < alen; i++)
                    {
                        d = Vector3.Distance(bots[i].transform.position, transform.position);
                        if (d > 0.001f && d < md)
                        {
                            md = d;
                        }
                    };
                    if (md > 8f)
                    {
                        // Loaded from Resources/Bots. Height varies by ±1.1, and yaw is a whole
                        // degree from 0 to 358, since the int Range excludes 359.
                        g = Instantiate(Resources.Load("Bots/" + fishPrefabName), transform.position + new Vector3(0, Random.Range(-1.1f, 1.1f) , 0), Quaternion.Euler(new Vector3(0, Random.Range(0, 359), 0))) as GameObject;
                        g.transform.SetParent(transform);
                        // Renaming drops the "(Clone)" suffix that Instantiate adds.
                        g.name = fishPrefabName;

                        AnimalBotController bc = g.GetComponent<AnimalBotController>();
                        if (bc != null)
                        {
                            // Tests expect a killed bot to leave both this list and Bots.
                            bc.parentSpawnPoint = this;
                        }

                        bots.Add(g);
                    }
                }
            }
        }
    }

    void ProcessAnimal()
    {
        // The roll runs from 0 to randomRange - 1 and spawns only below prefabNames.Length. Each
        // prefab gets a 1 in 60 chance per check, and any prefab 2 in 60.
        rnd = Random.Range(0, randomRange);
        if (rnd < prefabNames.Length)
        {
            string prefabName = prefabNames[rnd];
            d = Vector3.Distance(pl.position, transform.position);
            if (d < dhi && d > dlow)
            {
                int alen = bots.Count;
                int blen = SpawnAnimalBot.Bots.Count;
                if (blen < max)
                {   // Check total bot amount at scene
                    md = 99999f;
                    for (int i = 0; i < alen; i++)
                    {
                        d = Vector3.Distance(bots[i].transform.position, transform.position);
                        if (d > 0.001f && d < md)
                        {
                            md = d;
                        }
                    };
                    if (md > 8f)
                    {
                        g = Instantiate(Resources.Load("Bots/" + prefabName), transform.position + new Vector3(0, Random.Range(-1.1f, 1.1f), 0), Quaternion.Euler(new Vector3(0, Random.Range(0, 359), 0))) as GameObject;
                        g.transform.SetParent(transform);
                        g.name = prefabName;

                        AnimalBotController bc = g.GetComponent<AnimalBotController>();
                        if (bc != null)
                        {
                            bc.parentSpawnPoint = this;
                        }

                        bots.Add(g);
                        SpawnAnimalBot.Bots.Add(g);
                    }
                }
            }
        }
    }
}
