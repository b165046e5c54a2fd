/*
 * Keeps a hunger value that starts at the current wave's TotalHunger and drops by one point each
 * HungerTime seconds of fixed updates during gameplay. Each bite raises it by EatGain, up to that
 * total, and a bomb sets it to zero. Every change goes to a HungerMeter2 that Start creates and
 * OnDestroy removes. When hunger reaches zero while the player is still playing, CheckDeath calls
 * Player.Starve and passes whether a bomb caused it.
 */
using UnityEngine;

public class PlayerHunger : MonoBehaviour
{
    public delegate void delDeath();
    public delDeath m_onDeath;

    const int c_hungerMissCost = 0;
    const int c_hungerMissBombCost = 0;

    const int c_hungerTimeCost = 1;
    int m_hungerEatGain = 2;
    float m_hungerTime = 0.75f;

    int m_totalHunger;
    int m_hunger;

    HungerMeter2 m_meter;

    float m_hungerTimer;

    public int Hunger
    {
        get
        {
            return m_hunger;
        }
    }

    void Start()
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/HungerMeter2")) as GameObject;
        m_meter = go.GetComponent<HungerMeter2>();

        m_totalHunger = Game.INSTANCE.GetCurrentWave().TotalHunger;
        m_hunger = m_totalHunger;
        m_meter.Init(m_totalHunger);
    }

    void FixedUpdate()
    {
        if (Game.INSTANCE.GameState == Game.eState.Gameplay)
        {
            m_hungerTimer += Time.fixedDeltaTime;

            // Subtracting keeps the leftover time: with a 0.02 s fixed step and 0.75 s interval
            // the timer passes after 38 steps (0.76) and carries 0.01 into the next interval.
            if (m_hungerTimer > m_hungerTime)
            {
                m_hungerTimer -= m_hungerTime;

                // Max keeps hunger from going below zero.
                m_hunger = Mathf.Max(m_hunger - c_hungerTimeCost, 0);
                m_meter.SetHunger(m_hunger);

                CheckDeath(false);
            }
        }
        else
        {
            // Outside gameplay the timer resets, so each stretch of gameplay starts with a full
            // interval.
            m_hungerTimer = 0f;
        }
    }


    void OnDestroy()
    {
        if (m_meter != null)
        {
            Destroy(m_meter.gameObject);
        }
    }

    public void OnWaveStart()
    {
        m_hungerEatGain = Game.INSTANCE.GetCurrentWave().EatGain;
        m_hungerTime = Game.INSTANCE.GetCurrentWave().HungerTime;
    }

    public void OnEat()
    {
        // A bite also restarts the countdown to the next hunger drop.
        m_hungerTimer = 0;
        m_hunger = Mathf.Min(m_hunger + m_hungerEatGain, m_totalHunger);
        m_meter.SetHunger(m_hunger);
    }

    public void OnBomb()
    {
        m_hunger = 0;
        m_meter.SetHunger(m_hunger);

        CheckDeath(true);
    }

    public void OnMiss(Projectile.eType type)
    {
        if(type == Projectile.eType.bomb)
        {
            // A missed bomb lifts hunger from 0 to 1, so it cannot cause death here; a missed
            // fruit leaves any value of zero or more unchanged.
            m_hunger = Mathf.Max(m_hunger, 1);
        }
        else if(type == Projectile.eType.fruit)
        {
            m_hunger = Mathf.Max(m_hunger, 0);
        }
        m_meter.SetHunger(m_hunger);

        CheckDeath(false);
    }

    public void SetVisible(bool isVisible)
    {
        m_meter.gameObject.SetActive(isVisible);
    }

    void CheckDeath(bool isMeat)
    {
        // Requires IsPlaying, so later zero-hunger ticks after the player has died do not call
        // Starve again.
        if(m_hunger == 0 && Game.INSTANCE.Player.IsPlaying)
        {
            Game.INSTANCE.Player.Starve(isMeat);
        }
    }

}
