/*
 * Holds the player's five survival stats (health, energy, fulness, oxygen, water) with their
 * maxima, keeps each between 0 and its maximum, and mirrors them on StatBar bars as truncated
 * ints. Stats change through the Change methods or through a periodic UpdateStats tick. Each
 * change adds to the current value, lets a drained fulness, water or oxygen spill into health
 * damage, then clamps and redraws. Health at zero calls PlayerController.Death, but only while the
 * game runs and the controller is active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum HistoryState
{
    Born,
    JustGotUp,
    GettingFriends,
    ConflictStarts,
    Climax,
    ProblemsSolution,
    OperationCompleteOrFinalDeath,
    GameOver,
    Sign,
    Newspaper,
    Radio,
    AntiRad,
}

public class PlayerData : MonoBehaviour
{
    public HistoryState historyState = HistoryState.Born;

    public UnderwaterCamera underwaterCamera;
    public Animator redEffectAnimator;

    public int LevelCurrent;
    public int LevelEnded;
    public int LevelMax;

    public int Score = 0;
    public int Star = 0;

    public GameMode gameMode;
    public GameState gameState;
    public float healthMax;
    public float healthCurrent;
    public float energyMax;
    public float energyCurrent;
    public float fulnessMax;
    public float fulnessCurrent;
    public float oxygenMax;
    public float oxygenCurrent;
    public float waterMax;
    public float waterCurrent;

    public StatBar barHealth;
    public StatBar barHealthE;
    public StatBar barEnergy;
    public StatBar barEnergyE;
    public StatBar barFulness;
    public StatBar barFulnessE;
    public StatBar barOxygen;
    public StatBar barWater;
    public GameObject goBarOxygen;
    public GameObject FadeRed;
    public GameObject FadeRedOO;

    /// <summary>
    /// These are amounts added per UpdateStats call during play, not per second. Positive ones
    /// refill energy and surface oxygen; negative ones drain fulness, water and underwater oxygen.
    /// </summary>
    public float energyRegenModifier = 1.5f;
    public float fulnessRegenModifier = -0.05f;
    public float oxygenUnderRegenModifier = -1f;
    public float oxygenOverRegenModifier = 5f;
    public float waterRegenModifier = -0.3f;

    public List<int> counterKilled;
    public List<int> counterGathered;

    PlayerController playerController;

    void Awake()
    {
        // Each list is sized to one zeroed slot per BotType or ItemType member.
        counterKilled = (new int[System.Enum.GetNames(typeof(BotType)).Length]).ToList();
        counterGathered = (new int[System.Enum.GetNames(typeof(ItemType)).Length]).ToList();

        // Every stat starts full. The bars get their maximum before their current value, because
        // StatBar.SetCurrent clamps against the max it already holds.
        healthCurrent = healthMax;
        energyCurrent = energyMax;
        fulnessCurrent = fulnessMax;
        oxygenCurrent = oxygenMax;
        waterCurrent = waterMax;

        barHealth.SetMax((int)healthMax);
        barHealth.SetCurrent((int)healthCurrent);
        barEnergy.SetMax((int)energyMax);
        barEnergy.SetCurrent((int)energyCurrent);
        barFulness.SetMax((int)fulnessMax);
        barFulness.SetCurrent((int)fulnessCurrent);
        barOxygen.SetMax((int)oxygenMax);
        barOxygen.SetCurrent((int)oxygenCurrent);
        // The water bar is optional, so every write to it is null-checked, here and in
        // UpdateWater.
        if (barWater != null)
        {
            barWater.SetMax((int)waterMax);
            barWater.SetCurrent((int)waterCurrent);
        }

        playerController = GameObject.FindObjectOfType<PlayerController>();
    }

    public void UpdateHistoryState()
    {

    }

    public void UpdateStats()
    {
        // Health is clamped first, so any damage applied later in this tick goes through
        // ChangeHealth's own clamp and death check.
        UpdateHealth();

        if (gameState == GameState.Play)
        {
            energyCurrent += energyRegenModifier;
            fulnessCurrent += fulnessRegenModifier;
            waterCurrent += waterRegenModifier;

            // This runs before the clamps below, so the part that dropped below zero becomes
            // health damage. Fulness 0.03 minus 0.05 gives -0.02 and costs 0.02 health; once
            // fulness sits at 0, each tick costs the full 0.05.
            if (fulnessCurrent < 0)
            {
                ChangeHealth(fulnessCurrent);
            }

            if (waterCurrent < 0)
            {
                ChangeHealth(waterCurrent);
            }

            // isUnder comes from UnderwaterCamera. With the defaults, oxygen refills by 5 per tick
            // at the surface and drains by 1 underwater.
            if (underwaterCamera.isUnder)
            {
                oxygenCurrent += oxygenUnderRegenModifier;
            }
            else
            {
                oxygenCurrent += oxygenOverRegenModifier;
            }

            if (oxygenCurrent < 0)
            {
                ChangeHealth(oxygenCurrent);
            }
        }

        // Clamping last resets any negative stat to 0, so the next tick's deficit is only that
        // tick's drain.
        UpdateEnergy();
        UpdateFulness();
        UpdateOxygen();
        UpdateWater();
    }

    public void UpdateHealth()
    {
        healthCurrent = Mathf.Clamp(healthCurrent, 0f, healthMax);
        // Bars take ints, so 99.7 health shows as 99.
        barHealth.SetCurrent((int)healthCurrent);

        if (healthCurrent <= 0f)
        {
            // A paused game (timeScale 0) or an inactive controller holds off death even at zero
            // health.
            if (Time.timeScale > 0f && playerController.isActive)
            {
                playerController.Death();
            }
        }
    }

    public void UpdateEnergy()
    {
        energyCurrent = Mathf.Clamp(energyCurrent, 0f, energyMax);
        barEnergy.SetCurrent((int)energyCurrent);
    }

    public void UpdateFulness()
    {
        fulnessCurrent = Mathf.Clamp(fulnessCurrent, 0f, fulnessMax);
        barFulness.SetCurrent((int)fulnessCurrent);
    }

    public void UpdateOxygen()
    {
        oxygenCurrent = Mathf.Clamp(oxygenCurrent, 0f, oxygenMax);
        barOxygen.SetCurrent((int)oxygenCurrent);
    }

    public void UpdateWater()
    {
        waterCurrent = Mathf.Clamp(waterCurrent, 0f, waterMax);
        if (barWater != null)
        {
            barWater.SetCurrent((int)waterCurrent);
        }
    }

    public void ChangeHealth(float amount)
    {
        if (amount < 0)
        {
            redEffectAnimator.SetTrigger("AnimateRed");
        }
        else
        if (amount > 0)
        {
            redEffectAnimator.SetTrigger("AnimateGreen");
        }

        healthCurrent += amount;
        UpdateHealth();
    }

    public void ChangeEnergy(float amount)
    {
        energyCurrent += amount;
        UpdateEnergy();
    }

    public void ChangeFulness(float amount)
    {
        fulnessCurrent += amount;

        // Only a drain that leaves fulness negative hurts health, and it hurts by the whole
        // amount, not just the part below zero; gains never hurt. ChangeOxygen and ChangeWater
        // follow the same rule.
        if (fulnessCurrent < 0 && amount < 0)
        {
            ChangeHealth(amount);
        }

        UpdateFulness();
    }

    public void ChangeOxygen(float amount)
    {
        oxygenCurrent += amount;

        if (oxygenCurrent < 0 && amount < 0)
        {
            ChangeHealth(amount);
        }

        UpdateOxygen();
    }

    public void ChangeWater(float amount)
    {
        waterCurrent += amount;

        if (waterCurrent < 0 && amount < 0)
        {
            ChangeHealth(amount);
        }

        UpdateWater();
    }

    public void ChangeStats(float health, float energy, float fulness, float oxygen, float water)
    {
        // Health is applied first, so penalties from the later stats land on top of it within one
        // call.
        ChangeHealth(health);
        ChangeEnergy(energy);
        ChangeFulness(fulness);
        ChangeOxygen(oxygen);
        ChangeWater(water);
    }

    public void Eat(int foodType)
    {
        ItemType itemType = (ItemType)foodType;
        switch (itemType)
        {
            case ItemType.HealthPack:
                break;
        }
    }
}
