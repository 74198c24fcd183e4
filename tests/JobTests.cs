/*
 * Tests each player-facing job of the game scene end to end. They feed the same typed lines the
 * example takes (wait, call, move, look) and then check scene objects, PlayerData and PlayerPrefs.
 * A wait of N seconds runs N×50 frames of 0.02 s, so wait 0.1 is five frames, and it stops early
 * once a level load is asked for. Weapons are picked by number with ChangeWeaponTo, and the player
 * and the animal both start at 100 health, from which the damage figures below are traced.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, driven by the example's typed lines.
public class JobTests : GameTest
{
	[Fact]
	public void LevelStartShowsMissionAndGivesFistsAndClub()
	{
		// With LevelCurrent cleared, the scene opens on the first mission: kill 10, none done yet.
		Assert.Equal("KILL 10 ENEMIES", TextOf("MissionInfo"));
		Assert.Equal("0 / 10", TextOf("MissionProgress"));
		Assert.True(Active("Mission1") && Active("FistsIcon") && Active("ClubIcon"));
		// Only the first weapon slot is checked as active at the start.
		Assert.True(Weapons.weapons[0].isActive);
	}

	[Fact]
	public void KillsReachingTheNeedWinAndSaveTheNextLevel()
	{
		// Lowering the kill need to 1 and the animal to 5 health lets one pistol shot, which does
		// 5 damage, win at once.
		Find("FPSController").GetComponent<PlayerController>().missionFlag_KillsNeed = 1;
		Animal.healthCurrent = 5;
		Run("move Animal 0 1 5", "call FPSController ChangeWeaponTo 8", "call FPSController Fire", "wait 0.1");
		Assert.Equal(1, Data.counterKilled[(int)BotType.Boar]);
		Assert.True(Active("ScreenWin"));
		// The win writes the next level, 1 to 2, into PlayerPrefs straight away.
		Assert.Equal(2, PlayerPrefs.GetInt("LevelCurrent"));
	}

	[Fact]
	public void TimedMissionRunningOutLoses()
	{
		// The restart makes the saved level 2 take effect.
		PlayerPrefs.SetInt("LevelCurrent", 2);
		Restart();
		// With no animal and no spawner, nothing can kill the player before the clock runs out.
		Find("Animal").SetActive(false);
		Find("SpawnPoint").SetActive(false);
		// wait 119 runs 5950 frames without a loss, and 2 more seconds bring it, so the limit lies
		// between 119 and 121 seconds.
		Run("wait 119");
		Assert.False(Active("ScreenLose"));
		Run("wait 2");
		Assert.True(Active("ScreenLose"));
		// The loss freezes the game by setting timeScale to 0.
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void EnteringThePortalWins()
	{
		// Phrase 11 is the one the story test shows activating the PortalGate; the move then puts
		// the player at (-20, 1, 20).
		Run("call GameController PlayItemPhrase 11", "move FPSController -20 1 20", "wait 0.1");
		Assert.True(Active("ScreenWin"));
	}

	[Fact]
	public void LootIsTakenIntoTheInventory()
	{
		// Weapon 8 is selected first so AmmoText shows the pistol; (-5, 1, -10) is where the
		// Pistol loot lies.
		Run("call FPSController ChangeWeaponTo 8", "move FPSController -5 1 -10", "wait 0.1");
		Assert.True(Active("LootButton"));
		Run("call GameController LootTheItem", "wait 0.1");
		Assert.False(Active("LootButton"));
		// At the start the pistol shows 12 / 3; taking one pistol raises the second figure to 8.
		Assert.Equal("1", TextOf("PistolIcon/Count"));
		Assert.Equal("12 / 8", TextOf("AmmoText"));
		Assert.Equal(0, Spawned("Pistol"));
		// Take walks onto the sign and presses Loot; the sign's phrase is then expected to show.
		Take("TownSign");
		Assert.True(Active("TownSignPhrase"));
	}

	[Fact]
	public void LootUnderSpawnItemsComesBack()
	{
		// The RawMeat here sits under a spawn point, so taking it only hides it.
		Take("RawMeat");
		Assert.False(Active("RawMeat"));
		// 350 frames, enough for the hidden meat to come back.
		Run("wait 7");
		Assert.True(Active("RawMeat"));
	}

	[Fact]
	public void EatingUsesOneFoodItem()
	{
		Take("HealthPack");
		// PlayerDamage takes a signed change, so -50 leaves 50 health; eating the one health pack
		// (Eat 4) brings it to 70, a gain of 20.
		Run("call PLC PlayerDamage -50", "call GameController Eat 4");
		Assert.Equal(70f, Data.healthCurrent);
		Assert.Equal("0", TextOf("HealthPackIcon/Count"));
		// With no pack left, a second Eat(4) changes nothing.
		Game.Eat(4);
		Assert.Equal(70f, Data.healthCurrent);
		// Eaten up, then picked up again: one place in the inventory.
		Take("RawMeat", "Fish");
		// The 7 s wait lets the RawMeat come back so it can be taken a second time.
		Run("call GameController Eat 8", "wait 7");
		Take("RawMeat");
		Assert.Single(Game.itemsList, i => i.type == ItemType.RawMeat);
	}

	[Fact]
	public void WoodAndStoneBuildAFireplaceInFront()
	{
		// Wood alone builds nothing: UseItem 5 only makes a Fireplace once Stone is held as well.
		Take("Wood");
		Run("call GameController UseItem 5", "wait 0.1");
		Assert.Equal(0, Spawned("Fireplace(Clone)"));
		Take("Stone");
		Run("call GameController UseItem 5", "wait 0.1");
		// The player stands at (0, 1, 0) after Take, and the fireplace lands 1 unit ahead of them
		// at height 0.
		Assert.Equal(new Vector3(0, 0, 1), Find("Fireplace(Clone)").transform.position);
		// Building spends both the wood and the stone.
		Assert.Equal(0, Count(ItemType.Wood) + Count(ItemType.Stone));
	}

	[Fact]
	public void MatchesKindleTheFireAndCookingFriesMeat()
	{
		Take("Wood", "Stone", "Matches", "RawMeat");
		// Cook before the matches are used yields no fried meat.
		Run("call GameController UseItem 5", "wait 0.1", "call GameController Cook");
		Assert.Equal(0, Count(ItemType.FriedMeat));
		Run("call GameController UseItem 7");
		// UseItem 7 lights the fire, and the Cook button then shows; cooking turns the one raw
		// meat into one fried meat and hides its icon.
		Assert.True(Active("CookButton"));
		Run("call GameController Cook");
		Assert.Equal(1, Count(ItemType.FriedMeat));
		Assert.False(Active("RawMeatIcon"));
	}

	[Fact]
	public void StoryItemsMoveTheHistoryOn()
	{
		// Phrase 12 moves history to Sign and brings out the Newspaper.
		Run("call GameController PlayItemPhrase 12");
		Assert.Equal(HistoryState.Sign, Data.historyState);
		Assert.True(Active("Newspaper"));
		Run("call GameController PlayItemPhrase 13");
		Assert.True(Active("Radio") && Active("NewspaperPhrase"));
		// After 13 (Radio and the newspaper phrase), 14 and 15 reach AntiRad; a second 15 then
		// shows the Glasses.
		Run("call GameController PlayItemPhrase 14", "call GameController PlayItemPhrase 15");
		Assert.Equal(HistoryState.AntiRad, Data.historyState);
		Run("call GameController PlayItemPhrase 15");
		Assert.True(Active("Glasses"));
		// Phrase 11 puts the glasses away, shows the PortalGate and plays the sunglasses phrase.
		Run("call GameController PlayItemPhrase 11");
		Assert.True(Active("PortalGate") && !Active("Glasses") && Active("SunglassesPhrase"));
	}

	[Fact]
	public void HelpPhrasesComeByHistoryState()
	{
		// Without the animal, nothing interrupts the wait.
		Find("Animal").SetActive(false);
		// 44 seconds pass with no help phrase, and one shows by 46.
		Run("wait 44");
		Assert.False(Active("BornHelp1") || Active("BornHelp2"));
		Run("wait 2");
		Assert.True(Active("BornHelp1") || Active("BornHelp2"));
	}

	[Fact]
	public void MapJoystickAndPause()
	{
		// Showing the map swaps GAME for the minimap camera; HideJOY disables the joystick canvas,
		// and hiding the map turns both back on.
		Run("call GameController ShowHideMap true");
		Assert.True(Active("MinimapCamera") && !Active("GAME"));
		Run("call GameController HideJOY");
		Assert.False(Find("Joystick").GetComponent<Canvas>().enabled);
		Run("call GameController ShowHideMap false");
		Assert.True(Active("GAME") && Find("Joystick").GetComponent<Canvas>().enabled);
		// 3 s of play costs 0.9 water, yet 5 paused seconds leave it at 100, so stats stop
		// changing while paused.
		Run("call GameController SetPause true", "wait 5");
		Assert.Equal(GameState.Pause, Data.gameState);
		Assert.Equal(100f, Data.waterCurrent);
	}

	[Fact]
	public void IntroSlidesThenTutor()
	{
		// SetStart starts the slides: Slide2 is up after 0.1 s and Slide3 after 4 more.
		Run("call Intro SetStart", "wait 0.1");
		Assert.True(Active("Slide2"));
		Run("wait 4");
		Assert.True(Active("Slide3"));
		Run("wait 4.1");
		// About 8.2 s in, the intro closes, the tutor opens, PlayIntro is removed from the camera
		// and the tutor pref is set to 1.
		Assert.False(Active("Intro"));
		Assert.True(Active("Tutor"));
		Assert.Null(Find("IntroCamera").GetComponent<PlayIntro>());
		Assert.Equal(1, PlayerPrefs.GetInt("tutor"));
	}

	[Fact]
	public void LoadingStoryStepsThroughImagesToTheJoystick()
	{
		// After 0.8 s the loading text shows two dots.
		Run("wait 0.8");
		Assert.Equal("..", TextOf("TextLoad"));
		// Each StartFade plus 0.5 s moves one story image on.
		Run("call BackFader StartFade", "wait 0.5");
		Assert.True(Active("Story2") && !Active("Story1"));
		// Four more fades, five in all, end the story on the joystick and tutors and close the
		// loading panel.
		for (int i = 0; i < 4; i++)
		{
			Run("call BackFader StartFade", "wait 0.5");
		}
		Assert.True(Active("Joystick") && Active("Tutors"));
		Assert.False(Active("TutorialStoryLoading"));
	}

	[Fact]
	public void ClosingTheShopSavesItsPrefs()
	{
		// Closing the shop saves the prefs, w3 among them as 10, and opens the tutor.
		Run("call GameController CloseShop");
		Assert.Equal(10, PlayerPrefs.GetInt("w3"));
		Assert.True(Active("Tutor"));
		PlayerPrefs.SetInt("money", 50);
		PlayerPrefs.SetInt("w7", 9);
		// Opening the shop reads money and w7 back, into the player controller and weapons[6].
		Run("call Shop Open");
		Assert.Equal(50, Game.playerController.money);
		Assert.Equal(9, Weapons.weapons[6].bulletsMag);
	}

	[Fact]
	public void LoadMenuSavesAndTheNextStartRestores()
	{
		Take("Pistol");
		Run("move FPSController 7 1 8");
		// LoadMenu asks for the menu level, which ends the run, so Run returns false.
		Assert.False(Program.Run("call GameController LoadMenu"));
		Assert.Equal("menu", Engine.levelToLoad);
		// The restart restores the saved position and the pistol with its 8 spare magazines, and
		// skips the loading story.
		Restart();
		Assert.Equal(new Vector3(7, 1, 8), Find("FPSController").transform.position);
		Assert.True(Active("PistolIcon") && !Active("TutorialStoryLoading"));
		Assert.Equal(8, Weapons.wPistol.bulletsMag);
		Run("move FPSController 0 1 0", "wait 0.1");
		Assert.False(Active("LootButton"));
	}

	[Fact]
	public void ReplaySavesAndReloadsTheGame()
	{
		Take("Pistol");
		// 30 s of play fill the shared bot list to 7.
		Run("wait 30");
		Assert.Equal(7, SpawnAnimalBot.Bots.Count);
		// Replay saves w7 as 2 and the money, then reloads: the Pistol loot is back, and the
		// spawner refills within 10 s.
		Run("call GameController Replay");
		Assert.Equal(2, PlayerPrefs.GetInt("w7"));
		Assert.True(PlayerPrefs.HasKey("money"));
		Assert.True(Active("Pistol"));
		Run("wait 10");
		Assert.NotEmpty(Find("SpawnPoint").GetComponent<SpawnAnimalBot>().bots);
	}

	[Fact]
	public void ChangingWeapons()
	{
		Run("call FPSController ChangeWeaponTo 1");
		var box = (BoxCollider)Weapons.meleeTrigger;
		// Weapon 1 reshapes the shared melee trigger to 1 × 1 × 2.5, centred 0.75 ahead.
		Assert.Equal(new Vector3(1, 1, 2.5f), box.size);
		Assert.Equal(0.75f, box.center.z);
		// Opening the weapons panel hides the fire button and sets timeScale to 0.
		Run("call FPSController SwitchWeaponGUI");
		Assert.True(Active("WeaponsPanel") && !Active("FireButton"));
		Assert.Equal(0f, Time.timeScale);
		// Picking a weapon closes the panel and sets timeScale back to 1.
		Run("call FPSController ChangeWeaponTo 8");
		Assert.Equal("12 / 3", TextOf("AmmoText"));
		Assert.False(Active("WeaponsPanel"));
		Assert.Equal(1f, Time.timeScale);
		Run("call FPSController SwitchWeaponGUI", "call FPSController SwitchWeaponGUI");
		Assert.False(Active("WeaponsPanel") || Active("WeaponHideButton"));
		Assert.Equal(1f, Time.timeScale);
		// ChangeWeaponToZERO deactivates every weapon but leaves an enabled melee trigger on.
		Run("call FPSController SwitchMeleeTrigger true", "call FPSController ChangeWeaponToZERO");
		Assert.True(box.enabled);
		Assert.DoesNotContain(Weapons.weapons, w => w.isActive);
		// Program.Parse turns "5,3,5" into a Vector3; with equal x and z the arm turns to a yaw of
		// 45° and no roll.
		Run("call FPSController ArtTo 5,3,5");
		Assert.Equal(0f, Weapons.arm.rotation.eulerAngles.z, 3);
		Assert.Equal(45f, Weapons.arm.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void GunShotsCostBulletsAndHurt()
	{
		// One frame of held fire gives one pistol shot: 12 bullets drop to 11, and the animal at z
		// 5 drops from 100 to 95.
		Run("move Animal 0 1 5", "call FPSController ChangeWeaponTo 8", "call FPSController SetFire true", "wait 0.02", "call FPSController SetFire false", "wait 0.1");
		Assert.Equal(11, Weapons.wPistol.bulletsInMag);
		Assert.Equal(95, Animal.healthCurrent);
		// Weapon 4, aimed at the ground at (0, 0, 4), starts GlobalFire; the BotWeapon shot then
		// costs the player between 5 and 10 health.
		Run("call FPSController ChangeWeaponTo 4", "look FPSController 0 0 4", "call FPSController Fire", "wait 0.02");
		Assert.True(Active("GlobalFire"));
		Run("call BotWeapon Fire");
		Assert.InRange(Data.healthCurrent, 90f, 95f);
	}

	[Fact]
	public void EmptyMagazineReloadsFromTheSpareOnes()
	{
		Weapons.wPistol.bulletsInMag = 1;
		// The last bullet empties the magazine, so a reload starts.
		Run("call FPSController ChangeWeaponTo 8", "call FPSController Fire", "wait 0.5");
		Assert.True(Weapons.wPistol.recharging);
		// By 1.5 s the magazine is full at 12 and the spares drop from 3 to 2.
		Run("wait 1");
		Assert.Equal(12, Weapons.wPistol.bulletsInMag);
		Assert.Equal(2, Weapons.wPistol.bulletsMag);
		Weapons.wPistol.bulletsInMag = 3;
		// WeaponRechargeNow refills from 3 and spends a spare even on a part-full magazine: 2
		// spares become 1.
		Run("call PistolW WeaponRechargeNow");
		Assert.Equal(1, Weapons.wPistol.bulletsMag);
		Assert.Equal(12, Weapons.wPistol.bulletsInMag);
		Weapons.wPistol.bulletsInMag = 3;
		// WeaponFix refills to 12; the spare count is not checked after it.
		Run("call PistolW WeaponFix");
		Assert.Equal(12, Weapons.wPistol.bulletsInMag);
	}

	[Fact]
	public void MeleeCostsEnergyAndHurtsAnimalsAndTrees()
	{
		// Weapon 1 swung at the animal 2 ahead costs 10 energy (100 to 90) and does 5 damage (100
		// to 95).
		Run("move Animal 0 1 2", "call FPSController ChangeWeaponTo 1", "call FPSController Fire", "wait 0.5");
		Assert.Equal(90f, Data.energyCurrent);
		Assert.Equal(95, Animal.healthCurrent);
		Run("move FPSController 20 1 18", "look FPSController 20 1 20", "move Animal 0 1 40", "call FPSController Fire", "wait 2");
		// Weapon 5 is swung from 2.5 units at the tree at (20, 1, 20).
		Run("call FPSController ChangeWeaponTo 5", "move FPSController 17.5 1 20", "look FPSController 20 1 20");
		for (int i = 0; i < 3; i++)
		{
			Run("call FPSController Fire", "wait 1");
		}
		// Three swings bring the tree's health of 3 to zero, so it becomes one Wood and is
		// removed.
		Assert.Equal(1, Count(ItemType.Wood));
		Assert.Equal(0, Spawned("Tree"));
	}

	[Fact]
	public void BowShootsAnArrowIntoTheAnimal()
	{
		// After 1.1 s held, one arrow is out.
		Run("move Animal 0 1 8", "call FPSController ChangeWeaponTo 2", "call FPSController SetFire true", "wait 1.1");
		Assert.Equal(1, Spawned("Arrow(Clone)"));
		// On release the arrow hits the animal at z 8 for 25 (100 to 75) and is gone within 0.3 s.
		Run("call FPSController SetFire false", "wait 0.3");
		Assert.Equal(75, Animal.healthCurrent);
		Assert.Equal(0, Spawned("Arrow(Clone)"));
	}

	[Fact]
	public void FishingCatchesAFishUnlessThePlayerMoves()
	{
		Find("Animal").SetActive(false);
		Find("SpawnPoint").SetActive(false);
		// The cast at (60, 1, 47) sets a fish timer above 19 after 1.1 s, and 20 more seconds
		// catch one fish.
		Run("move FPSController 60 1 47", "call FPSController ChangeWeaponTo 3", "call FPSController Fire", "wait 1.1");
		Assert.True(Weapons.weapons[3].fishTimer > 19f);
		Run("wait 20");
		Assert.Equal(1, Count(ItemType.Fish));
		// Moving 1 unit during the cast ends it.
		Run("call FPSController Fire", "wait 1.1", "move FPSController 60 1 46", "wait 0.1");
		Assert.False(Weapons.weapons[3].bowIsPulled);
		// A cast at the origin catches nothing in 22 s.
		Run("move FPSController 0 1 0", "call FPSController Fire", "wait 22");
		Assert.Equal(1, Count(ItemType.Fish));
	}

	[Fact]
	public void ThrownGrenadeHurtsTheAnimal()
	{
		// The grenade thrown at the animal 6 ahead does 30 (100 to 70) and leaves 2 grenades.
		Run("move Animal 0 1 6", "call FPSController ChangeWeaponTo 7", "call FPSController Fire", "wait 0.5");
		Assert.Equal(70, Animal.healthCurrent);
		Assert.Equal(2, Weapons.weapons[7].bulletsInMag);
	}

	[Fact]
	public void StatsChangeEachSecondAndUnderwaterOxygenFalls()
	{
		// 3 s cost 0.9 water, 0.3 a second.
		Run("wait 3");
		Assert.Equal(99.1f, Data.waterCurrent, 3);
		// Under water at y -5, the oxygen bar shows, the camera clears to a solid colour, and 2 s
		// cost 2 oxygen, which the bar also shows as 98.
		Run("move FPSController 60 -5 60", "wait 2");
		Assert.True(Active("OxygenBar"));
		Assert.Equal(CameraClearFlags.SolidColor, Find("MainCamera").GetComponent<Camera>().clearFlags);
		Assert.Equal(98f, Data.oxygenCurrent);
		Assert.Equal(98, Data.barOxygen.pcur);
	}

	[Fact]
	public void RadiationHurtsUnlessGlassesAreOn()
	{
		// 2.05 s in the zone at (-40, 1, 38) show the green screen and cost 5 health.
		Run("move FPSController -40 1 38", "wait 2.05");
		Assert.True(Active("GreenScreen"));
		Assert.Equal(95f, Data.healthCurrent);
		// With the glasses on, 2 more seconds cost nothing; leaving the zone clears the screen.
		Run("call GameController PlayItemPhrase 11", "wait 2");
		Assert.Equal(95f, Data.healthCurrent);
		Run("move FPSController 0 1 0", "wait 0.1");
		Assert.False(Active("GreenScreen"));
	}

	[Fact]
	public void AnimalsWalkAtThePlayerAndBite()
	{
		// An animal 6 ahead walks in, stops 1.4 to 1.5 from the player within 3 s and bites; 30
		// more seconds let the spawner add bots.
		Run("move Animal 0 1 6", "wait 3");
		Assert.InRange(Animal.transform.position.z, 1.4f, 1.5f);
		Assert.True(Data.healthCurrent < 100f);
		Run("wait 30");
		Assert.NotEmpty(Find("SpawnPoint").GetComponent<SpawnAnimalBot>().bots);
	}

	[Fact]
	public void TurretAndHelicopterFireAtThePlayer()
	{
		// At (40, 1, -28) the turret costs 30 health in 0.5 s.
		Run("move FPSController 40 1 -28", "wait 0.5");
		Assert.Equal(70f, Data.healthCurrent);
		Quaternion rotor = Find("Rotor").transform.rotation, turret = Find("TurretBase").transform.rotation;
		Vector3 heli = Find("Helicopter").transform.position, pickup = Find("Pickup").transform.position;
		// The helicopter's x and z are rounded to whole numbers for the typed move; standing
		// beside it costs 30 more, and the helicopter, pickup, rotor and turret base all move.
		Run($"move FPSController {heli.x:0} 1 {heli.z:0}", "wait 0.5");
		Assert.Equal(40f, Data.healthCurrent);
		Assert.NotEqual(heli, Find("Helicopter").transform.position);
		Assert.NotEqual(pickup, Find("Pickup").transform.position);
		Assert.NotEqual(rotor, Find("Rotor").transform.rotation);
		Assert.NotEqual(turret, Find("TurretBase").transform.rotation);
	}

	[Fact]
	public void TurnEverythingOnFreezesAndFrees()
	{
		// false clears isActive on every actor, and the animal then holds still for a second; true
		// restarts them and allows new bots.
		Run("call GameController TurnEverythingOn false");
		Assert.False(Animal.isActive || Game.playerController.isActive || Find("Turret").GetComponent<fireturrel>().isActive
			|| Find("Helicopter").GetComponent<helicfire>().isActive || Find("Helicopter").GetComponent<helicmove>().isActive);
		Vector3 animal = Animal.transform.position;
		Run("wait 1");
		Assert.Equal(animal, Animal.transform.position);
		Run("call GameController TurnEverythingOn true");
		Assert.True(Animal.isActive && Game.playerController.isActive && Find("TurretBase").GetComponent<rotateTurrel>().isActive);
		Assert.True(Game.CanMakeBot());
	}

	[Fact]
	public void SmallScripts()
	{
		// A change of -10 leaves 90 health; SetTScale sets timeScale directly, and the scene holds
		// one Sky clone.
		Run("call PLC PlayerDamage -10", "call TutorStart SetTScale 0.5");
		Assert.Equal(90f, Data.healthCurrent);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(1, Spawned("Sky(Clone)"));
		// A frame after the lose screen shows, both Url buttons show too.
		Game.ScreenLose.SetActive(true);
		Run("wait 0.1");
		Assert.True(Active("UrlButton1") && Active("UrlButton2"));
	}
}
