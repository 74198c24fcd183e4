/*
 * Player mission state: each second SlowUpdate refreshes stats and mission text, while Update
 * compares the kills summed over counterKilled with missionFlag_KillsNeed. With the timer flag on,
 * running out of time short of the target loses; with the kills flag on, reaching the target wins.
 * Either end clears isActive, shows a screen and pauses, so Update stops checking.
 */
using System.Linq;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public PlayerData playerData;
	public int money;
	public bool isActive = true;
	public bool missionFlag_Kills;
	public int missionFlag_KillsNeed;
	public bool missionFlag_Timer;
	public float mission_Timer;
	public UnityEngine.UI.Text missionText;

	void Start()
	{
		InvokeRepeating("SlowUpdate", 1f, 1f);
	}

	void SlowUpdate()
	{
		playerData.UpdateStats();
		UpdMissionGUI();
	}

	void Update()
	{
		if(!isActive)
		{
			return;
		}

		int kills = playerData.counterKilled.Sum();
		if(missionFlag_Timer)
		{
			mission_Timer -= Time.deltaTime;
			if(mission_Timer <= 0f && kills < missionFlag_KillsNeed)
			{
				Death();
				return;
			}
		}

		if(missionFlag_Kills && kills >= missionFlag_KillsNeed)
		{
			Win();
		}
	}

	public void UpdMissionGUI()
	{
		int kills = playerData.counterKilled.Sum();
		string s = missionFlag_Kills ? kills + " / " + missionFlag_KillsNeed : kills.ToString();
		if(missionFlag_Timer)
		{
			s += "  " + (int)mission_Timer + "s";
		}
		missionText.text = s;
	}

	public void GetHit(int damage)
	{
		playerData.ChangeHealth(-damage);
	}

	public void SetActive(bool on)
	{
		isActive = on;
	}

	public void Death()
	{
		isActive = false;
		GameController.Instance.ScreenLose.SetActive(true);
		GameController.Instance.SetPause(true);
	}

	public void Win()
	{
		isActive = false;
		GameController.Instance.ScreenWin.SetActive(true);
		GameController.Instance.SetPause(true);
		// Stores the next level number under LevelCurrent.
		PlayerPrefs.SetInt("LevelCurrent", GameController.Instance.currentLevel + 1);
	}
}
