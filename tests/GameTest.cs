/*
 * Shared base for the xUnit tests. Each test's constructor points PlayerPrefs at one temp file,
 * clears it and rebuilds the scene. The helpers then read scene objects and game state or drive
 * the example's typed commands. Tests run one at a time, as they share that file and the static
 * Engine objects.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's game scene afresh, with PlayerPrefs of its own.
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "survival-shooter-tests.prefs");
		PlayerPrefs.DeleteAll();
		Restart();
	}

	protected static void Restart()
	{
		Scene.Build();
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			// Each line must keep the run going, so a request for any level other than the game
			// fails the test here.
			Assert.True(Program.Run(line), line);
		}
	}

	protected static GameObject Find(string name)
	{
		return Program.Find(name);
	}

	protected static bool Active(string name)
	{
		return Find(name).activeInHierarchy;
	}

	protected static string TextOf(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static GameController Game
	{
		get { return GameController.Instance; }
	}

	protected static PlayerData Data
	{
		get { return Game.playerData; }
	}

	protected static WeaponController Weapons
	{
		get { return Game.playerWeapons; }
	}

	protected static AnimalBotController Animal
	{
		get { return Find("Animal").GetComponent<AnimalBotController>(); }
	}

	protected static int Count(ItemType type)
	{
		return Data.counterGathered[(int)type];
	}

	// The player walks onto the loot and presses the Loot button.
	protected static void Take(params string[] names)
	{
		foreach (string name in names)
		{
			Find("FPSController").transform.position = Find(name).transform.position;
			// Five 0.02 s frames let the loot trigger register before the button press; the player
			// then returns to the origin.
			Run("wait 0.1", "call GameController LootTheItem");
		}
		Find("FPSController").transform.position = new Vector3(0, 1, 0);
		Run("wait 0.1");
	}

	protected static int Spawned(string name)
	{
		return Engine.objects.Count(o => o.name == name);
	}
}
