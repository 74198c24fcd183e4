/*
 * Checks the rules under the jobs: the inventory slot layout, loot that vanishes before the press,
 * per-level missions, stat clamping and starvation, the tutor limit, attacks without ammo or
 * energy, cooking range, and the count for a killed spawned animal.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths the jobs rest on.
public class RuleTests : GameTest
{
	static Vector2 Slot(ItemType type)
	{
		// Reads an inventory icon's anchored position, indexed by item type.
		return Game.inventoryGUI[(int)type].anchoredPosition;
	}

	[Fact]
	public void InventoryKeepsItemsInTypeOrderRightAlignedInRowsOfSeven()
	{
		// With eight items in type order, slots step 60 from -300 to 60 on row -200, and the
		// eighth, Matches, wraps to (-300, -260); eating the health pack leaves seven and moves
		// Matches to 60.
		Take("Rifle", "Pistol", "HealthPack", "Wood", "Stone", "Matches");
		Assert.Equal(new Vector2(-300, -200), Slot(ItemType.Fists));
		Assert.Equal(new Vector2(-180, -200), Slot(ItemType.Pistol));
		Assert.Equal(new Vector2(-300, -260), Slot(ItemType.Matches));
		Run("call GameController Eat 4");
		Assert.False(Active("HealthPackIcon"));
		Assert.Equal(new Vector2(60, -200), Slot(ItemType.Matches));
	}

	[Fact]
	public void LootGoneBeforeTheButtonIsPressedGivesNothing()
	{
		// The loot button shows beside the Pistol; the Pistol is destroyed one frame before the
		// press, so the press gives nothing and hides the button.
		Run("move FPSController -5 1 -10", "wait 0.1");
		UnityEngine.Object.Destroy(Find("Pistol"));
		Run("wait 0.02", "call GameController LootTheItem");
		Assert.Equal(0, Count(ItemType.Pistol));
		Assert.False(Active("LootButton"));
	}

	[Theory]
	[InlineData(4, "KILL 50 ENEMIES IN 180 SECONDS", 12)]
	[InlineData(7, "", 23)]
	[InlineData(10, "SURVIVE!", 23)]
	public void EachLevelSetsItsMission(int level, string text, int botMax)
	{
		// Sets each level's mission text and bot cap; level 7 has empty text, and above level 6
		// the Mission6 panel is expected to be inactive.
		PlayerPrefs.SetInt("LevelCurrent", level);
		Restart();
		Assert.Equal(text, TextOf("MissionInfo"));
		Assert.Equal(botMax, Game.botMax);
		Assert.Equal(level <= 6, Active("Mission" + Math.Min(level, 6)));
	}

	[Fact]
	public void StatsAreClampedAndHungerAndThirstHurtUntilDeath()
	{
		Find("Animal").SetActive(false);
		// A change of 50 heals, and health is clamped at 100.
		Run("call PLC PlayerDamage 50");
		Assert.Equal(100f, Data.healthCurrent);
		Data.fulnessCurrent = Data.waterCurrent = 0;
		// With food and water at 0, one second costs 0.35 health, and food stays clamped at 0.
		Run("wait 1");
		Assert.Equal(99.65f, Data.healthCurrent, 3);
		Assert.Equal(0f, Data.fulnessCurrent);
		Data.healthCurrent = 0.2f;
		// At 0.2 health one more second kills: the lose screen shows and the player controller
		// stops.
		Run("wait 1");
		Assert.True(Active("ScreenLose"));
		Assert.False(Game.playerController.isActive);
	}

	[Fact]
	public void TutorOpensAtMostTwice()
	{
		// The restarts keep PlayerPrefs, so OpenTutor shows the tutor on the first two runs only,
		// and timeScale stays at 1.
		for (int i = 0; i < 3; i++)
		{
			Restart();
			Run("call GameController OpenTutor");
			Assert.Equal(i < 2, Active("Tutor"));
		}
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void NoAttackWithoutBulletsOrEnergy()
	{
		Find("Animal").SetActive(false);
		Weapons.wPistol.bulletsInMag = 1;
		Weapons.wPistol.bulletsMag = 0;
		// With one bullet and no spare magazines, the shot leaves 0 and the pistol can no longer
		// fire.
		Run("call FPSController ChangeWeaponTo 8", "call FPSController Fire", "wait 2", "call FPSController Fire", "wait 0.5");
		Assert.Equal(0, Weapons.wPistol.bulletsInMag);
		Assert.False(Weapons.wPistol.canFire);
		Data.energyCurrent = 5;
		// With 5 energy, a swing that costs 10 is refused: energy is unchanged and the trigger
		// stays off.
		Run("call FPSController ChangeWeaponTo 1", "call FPSController Fire");
		Assert.Equal(5f, Data.energyCurrent);
		Assert.False(Weapons.meleeTrigger.enabled);
	}

	[Fact]
	public void LeavingTheLitFireStopsCookingAndComingBackAllowsIt()
	{
		Take("Wood", "Stone", "Matches", "RawMeat");
		// The fire is lit, then the player steps 20 away, so the Cook button hides and Cook does
		// nothing; coming back enables cooking again.
		Run("call GameController UseItem 5", "wait 0.1", "call GameController UseItem 7", "move FPSController 20 1 0", "wait 0.1", "call GameController Cook");
		Assert.False(Active("CookButton"));
		Assert.Equal(0, Count(ItemType.FriedMeat));
		Run("move FPSController 0 1 0", "wait 0.1");
		Assert.True(Game.canCook && Active("CookButton"));
	}

	[Fact]
	public void KilledSpawnedAnimalIsCountedAndLeavesTheSpawnLists()
	{
		SpawnAnimalBot spawn = Find("SpawnPoint").GetComponent<SpawnAnimalBot>();
		// After 10 s the spawner holds a bot; zeroing its health removes it from both lists within
		// five frames, counts one kill, and moves progress to 1 / 10.
		Run("wait 10");
		GameObject bot = spawn.bots[0];
		bot.GetComponent<BotController>().healthCurrent = 0;
		Run("wait 0.1");
		Assert.DoesNotContain(bot, spawn.bots);
		Assert.DoesNotContain(bot, SpawnAnimalBot.Bots);
		Assert.Equal(1, Data.counterKilled.Sum());
		Assert.Equal("1 / 10", TextOf("MissionProgress"));
	}
}
