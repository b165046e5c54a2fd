/*
 * Turns player input into an open or closed mouth for the shark, counts play and mouth-open time,
 * and mirrors the mouth state to the Animator every frame. Awake adds PlayerScore, PlayerHunger
 * and PlayerSounds to this object, and the properties expose them. Animation events run each wave
 * in order: OnGameIntroStart starts the intro, OnIntroAnimEnd enables play, OnGameIntroEnd resets
 * the per-wave lists and tells hunger and score that a wave started, and OnWaveEnd stops play.
 * OnProjectileHit decides between a bite, a bomb and a miss, and passes the result on to hunger,
 * score and sounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour
{
    public bool IsMouthOpen
    {
        get
        {
            return m_isMouthOpen;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return m_isPlaying;
        }
    }

    public float TotalPlayTime
    {
        get
        {
            return m_totalPlayTime;
        }
    }

    public float TotalMouthOpenTime
    {
        get
        {
            return m_totalMouthOpenTime;
        }
    }

    public Animator Animator
    {
        get
        {
            return m_animator;
        }
    }

    /// <summary>
    /// Returns the live list, not a copy, so changes made by callers change the player's records.
    /// </summary>
    public List<Projectile.eFruitType> ProjectilesEaten
    {
        get
        {
            return m_projectilesEaten;
        }
    }

    /// <summary>
    /// Unlike ProjectilesEaten, no code here clears this list, so it keeps growing across waves.
    /// </summary>
    public List<Projectile.eFruitType> TotalProjectilesEaten
    {
        get
        {
            return m_totalProjectilesEaten;
        }
    }

    public List<Projectile.eFruitType> ProjectilesMissed
    {
        get
        {
            return m_projectilesMissed;
        }
    }

    public PlayerSounds Sounds
    {
        get
        {
            return m_sounds;
        }
    }

    public PlayerScore Score
    {
        get
        {
            return m_score;
        }
    }

    public PlayerHunger Hunger
    {
        get
        {
            return m_hunger;
        }
    }

    Animator m_animator;
    bool m_isPlaying;
    bool m_isMouthOpen;

    PlayerScore m_score;
    PlayerHunger m_hunger;
    PlayerSounds m_sounds;

    OTTransformBump m_bump;

    ParticleSystem m_biteParticle;
    ParticleSystem m_scoreParticle;

    float m_totalPlayTime;
    float m_totalMouthOpenTime;

    List<Projectile.eFruitType> m_projectilesEaten = new List<Projectile.eFruitType>();
    List<Projectile.eFruitType> m_totalProjectilesEaten = new List<Projectile.eFruitType>();
    List<Projectile.eFruitType> m_projectilesMissed = new List<Projectile.eFruitType>();

    void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_bump = GetComponent<OTTransformBump>();

        m_score = gameObject.AddComponent<PlayerScore>();
        m_hunger = gameObject.AddComponent<PlayerHunger>();
        m_sounds = gameObject.AddComponent<PlayerSounds>();

        // Needs children named BiteParticles and ScoreParticles; if either is missing, FindChild
        // returns null and the GetComponent call throws.
        m_biteParticle = transform.FindChild("BiteParticles").GetComponent<ParticleSystem>();
        m_scoreParticle = transform.FindChild("ScoreParticles").GetComponent<ParticleSystem>();

        m_bump.BumpDelta = Vector3.one * 0.05f;
        m_bump.TotalBumpTime = 0.1f;
    }

    void Update()
    {
        if(m_isPlaying)
        {
            m_totalPlayTime += Time.deltaTime;

            // Holding any touch, any key or the left mouse button keeps the mouth open, and
            // releasing all of them closes it; the sounds play only when the state changes, not
            // every frame.
            if (Input.touchCount > 0 || Input.anyKey || Input.GetMouseButton(0))
            {
                if(!m_isMouthOpen)
                    m_sounds.OpenMouth();
                m_isMouthOpen = true;
            }
            else
            {
                if(m_isMouthOpen)
                    m_sounds.CloseMouth();
                m_isMouthOpen = false;
            }

            if (m_isMouthOpen)
            {
                m_totalMouthOpenTime += Time.deltaTime;
            }
        }
        else
        {
            // Outside play the mouth is forced closed with no close sound, so hits that arrive
            // during the intro or end animations count as closed.
            m_isMouthOpen = false;
        }

        // Set every frame, playing or not, so the animation always follows the flag.
        m_animator.SetBool("IsMouthOpen", m_isMouthOpen);
    }

    //animation events
    public void OnGameIntroStart()
    {
        m_animator.speed = 1f;
        m_animator.SetTrigger("IntroTrigger");
        m_sounds.Appear();
    }
    public void OnIntroAnimEnd()
    {
        // Input and play time start counting only once the intro animation has finished.
        m_isPlaying = true;
    }
    public void OnEndAnimSplash()
    {
        m_sounds.Dissapear();
    }
    public void OnGameIntroEnd()
    {
        // Only the per-wave lists are cleared; TotalProjectilesEaten carries over.
        m_projectilesEaten.Clear();
        m_projectilesMissed.Clear();
        m_hunger.OnWaveStart();
        m_score.OnWaveStart();
    }

    public void OnWaveEnd()
    {
        // Clearing this also stops hunger death checks, because CheckDeath requires IsPlaying.
        m_isPlaying = false;

        m_animator.speed = 1f;
        m_animator.SetTrigger("EndTrigger");

        m_score.OnWaveEnd();
    }

    public bool OnProjectileHit(Projectile projectile)
    {
        // True tells the projectile it was consumed (fruit or bomb into an open mouth) and should
        // be destroyed; false lets it take its bounce path.
        if (IsMouthOpen)
        {
            if (projectile.Type == Projectile.eType.bomb)
            {
                Bomb();
            }
            else
            {
                Bite(projectile);
            }

            return true;
        }
        else
        {
            Ouch(projectile);
            return false;
        }
    }

    public void Starve(bool isMeat)
    {
        // IsPlaying is cleared first, so the checks in Bomb and Ouch see the game as over and skip
        // their bump or food reaction.
        m_isPlaying = false;
        m_animator.SetTrigger("TriggerBomb");

        m_sounds.Lose(isMeat);
        Game.INSTANCE.OnGameFinished();
    }

    void Bite(Projectile projectile)
    {
        m_hunger.OnEat();
        m_projectilesEaten.Add(projectile.FruitType);
        m_totalProjectilesEaten.Add(projectile.FruitType);
        // On night waves both particle systems turn black; otherwise they take the projectile's
        // color.
        if (Game.INSTANCE.GetCurrentWave().IsNight)
        {
            Color color = Color.black;
            m_biteParticle.startColor = color;
            m_scoreParticle.startColor = color;
        }
        else
        {
            Color color = projectile.m_color;
            m_biteParticle.startColor = color;
            m_scoreParticle.startColor = color;
        }
        m_biteParticle.Play();
        // Score particles appear only in survival mode, the one mode where the score text shows
        // points.
        if(Game.INSTANCE.Mode == Game.eMode.survival)
        {
            m_scoreParticle.Play();
        }
        m_bump.Bump();
        m_score.OnPoint();
        m_sounds.Chomp();
    }

    void Bomb()
    {
        m_hunger.OnBomb();

        // When the bomb has just emptied hunger, Starve already ran and cleared IsPlaying, so the
        // bump is skipped; it plays only if play continued.
        if (m_hunger.Hunger <= 0 && !m_isPlaying)
        {
            //skip bump as we're done
        }
        else
        {
            m_bump.Bump();
            m_sounds.Ouch();
        }
    }

    void Ouch(Projectile projectile)
    {
        // Misses count only while playing, so a projectile landing after the game ended changes
        // neither score nor hunger.
        if (m_isPlaying)
        {
            // Bombs are never recorded as missed fruit and never cost a miss in the score.
            if (projectile.Type != Projectile.eType.bomb)
            {
                m_projectilesMissed.Add(projectile.FruitType);
                m_score.OnMiss();
            }
            m_hunger.OnMiss(projectile.Type);
        }
        // Same test as in Bomb: if this miss has just starved the player, Starve has already
        // started the bomb animation, so the food trigger and ouch sound are skipped.
        if (m_hunger.Hunger <= 0 && !m_isPlaying)
        {
            //skip trigger as we're done
        }
        else
        {
            m_animator.SetTrigger("TriggerFood");
            m_sounds.Ouch();
        }

        // Refreshes the text here because in mission mode it shows the active projectile count,
        // which changed.
        m_score.UpdateText();
    }
}
