/*
 * Moves one thrown item along a ProjectilePath. Objects with IsOriginal true act as templates and
 * never update; clones advance in LateUpdate, where state time grows by deltaTime multiplied by
 * Speed. Activate picks a throw path, a wind path or a given path. UpdateActive then follows that
 * path to normalized time 1, where wind splashes, and fruit or bombs call the hit callback and are
 * either destroyed or switched to a bounce path. Arrival also decrements a static count of active
 * projectiles, and bombs near the end of their path drive the OTCore time scale while the mouth is
 * open.
 */
using UnityEngine;
using System;
public class Projectile : MonoBehaviour
{
    /// <summary>
    /// The callback returns true when the projectile was consumed; false lets it bounce if it has a
    /// bounce path.
    /// </summary>
    public delegate bool delOnProjectileHit(Projectile proj);

    public enum eFruitType
    {
        none = -1,
        apple01 = 0,
        apple02,
        bananas01,
        broccoli01,
        carrot02,
        coconut02,
        eggplant,
        kiwi01,
        melon01,
        mushroom01,
        orange01,
        pepper01,
        pepper02,
        pickle01,
        pineapple01,
        pumpkin01,
        raisin01,
        raisin02,

        qty
    };

    public class HitResult
    {
        public eFruitType m_type;
        public int m_hits;
    };

    public enum eState
    {
        held,
        active,
        bounce,
    };

    public enum eType
    {
        none,
        fruit,
        bomb,
        wind,
        result
    };

    const float c_TTLAfterBounce = 1f;

    /// <summary>
    /// Bombs start the slow-motion check at 90% of their path, and the time target never goes below
    /// 0.15.
    /// </summary>
    const float c_slowDownNormTime = 0.9f;
    const float c_slowDownTimeScale = 0.15f;
    delOnProjectileHit m_onHit;

    /// <summary>
    /// Decremented here when a projectile arrives; the public setter lets other code set it.
    /// </summary>
    static int s_nbActive = 0;
    public static int NbActive
    {
        get
        {
            return s_nbActive;
        }
        set
        {
            s_nbActive = value;
        }
    }

    //metadata that needs to be set
    public Color m_color = Color.white;
    public eFruitType m_fruitType;
    //implicitly set metadata
    eState m_state;
    int m_pathID;
    float m_stateTime;
    float m_speed = 2f;
    bool m_isOriginal = true;
    bool m_didWindEvent;
    eType m_type;

    public bool IsOriginal
    {
        get
        {
            return m_isOriginal;
        }
        set
        {
            m_isOriginal = value;
        } 
    }

    //set from projectilemanager
    ProjectilePath m_path;
    ProjectilePath m_bouncePath;

    public eType Type
    {
        get
        {
            return m_type;
        }
        set
        {
            m_type = value;
        }

    }

    public eFruitType FruitType
    {
        get
        {
            return m_fruitType;
        }
        set
        {
            m_fruitType = value;
        }
    }

    public int PathID
    {
        get
        {
            return m_pathID;
        }
        set
        {
            m_pathID = value;
        }
    }

    public float Speed
    {
        get
        {
            return m_speed;
        }
        set
        {
            m_speed = value;
        }
    }

    /// <summary>
    /// Setting the state always resets the state timer, so each state starts from zero.
    /// </summary>
    eState State
    {
        set
        {
            m_stateTime = 0f;
            m_state = value;
        }
    }

    static float s_lastActivateTime = 0;
    public static float LastActivateTime
    {
        get
        {
            return s_lastActivateTime;
        }
    }

    void Start()
    {
    }

    void LateUpdate()
    {
        if (!m_isOriginal)
        {
            // Path time is scaled by speed: with Speed 2, a throw path takes 0.5 s.
            m_stateTime += Time.deltaTime * m_speed;

            switch (m_state)
            {
                case eState.held:
                    UpdateHeld();
                    break;
                case eState.active:
                    UpdateActive();
                    break;
                case eState.bounce:
                    UpdateBounce();
                    break;
            }
        }
    }

    public void Activate(delOnProjectileHit onHit, ProjectilePath path = null)
    {
        s_lastActivateTime = Time.time;

        m_onHit = onHit;

        State = eState.active;

        gameObject.GetComponent<AutoRotate>().m_eulerAngles = new Vector3(0f, 0f, 360f);

        // With no explicit path, the type decides: fruit and bombs get the throw path for PathID
        // plus a random bounce path, and wind gets the wind path with no bounce.
        if (path == null)
        {
            if (m_type == eType.fruit || m_type == eType.bomb)
            {
                m_path = ProjectilePathManager.INSTANCE.GetThrowPath(PathID);
                m_bouncePath = ProjectilePathManager.INSTANCE.GetRandomBouncePath();
            }
            else if (m_type == eType.wind)
            {
                m_path = ProjectilePathManager.INSTANCE.GetWindPath(PathID);
                m_bouncePath = null;
            }
        }
        else
        {
            m_path = path;
            m_bouncePath = null;
        }

        // Places the object at the start of the path before its first update.
        transform.position = m_path.GetCatmullNormalizedPosition(0f);
        m_stateTime = 0f;
    }

    void UpdateHeld()
    {

    }

    void UpdateActive()
    {
        // Clamping makes an overshoot in the last frame land exactly on the path's end.
        float t = Mathf.Clamp01(m_stateTime);

        // hack - put this earlier so we see fruit on the path earlier
        if (t > 0.15f && renderer.sortingLayerID != (int)eSortingLayer.Player  && Type != eType.result)
        {
            renderer.sortingLayerID = (int)eSortingLayer.Player;
            renderer.sortingOrder = 10;
        }

        // Wind triggers rain increase
        if (Type == eType.wind && !m_didWindEvent && t > 0.85f)
        {
            // The wind event fires once, at 85% of the path, and speeds up the rest of the flight
            // by 1.75.
            Game.INSTANCE.Rain.DoWind();
            m_didWindEvent = true;
            m_speed *= 1.75f;
        }

        if (t >= 1f)
        {
            s_nbActive--;

            //slowmo back to normal
            OTCore.INSTANCE.Time.Target = 1f;
            OTCore.INSTANCE.Time.Speed = 0f;

            // wind / dead player - no bounce for you
            if (m_type == eType.wind || !Game.INSTANCE.Player.IsPlaying)
            {
                Game.INSTANCE.Rain.DoWindSplash(transform.position);
                DestroyImmediate(gameObject);
            }
            // fruit or bomb - possible bounce
            else if (m_onHit != null)
            {
                // True (consumed) or a missing bounce path destroys the object; otherwise the
                // bounce state starts, with its timer reset to zero.
                bool hit = m_onHit(this);

                if (hit || m_bouncePath == null)
                {
                    DestroyImmediate(gameObject);
                }
                else
                {
                    State = eState.bounce;
                }
            }
            // inactive, no bounce
            else
            {
                DestroyImmediate(gameObject);
            }
        }
        else
        {
            transform.position = m_path.GetCatmullNormalizedPosition(t);

            if (t >= c_slowDownNormTime && m_type == eType.bomb)
            {
                // if the player's mouth is open scale based on t since c_slowDownNormTime
                if (Game.INSTANCE.Player.IsMouthOpen)
                {
                    // Because t is at least 0.9 here, 1 - t is at most 0.1, so the target is
                    // always the 0.15 floor; for example, t = 0.95 gives max(0.05, 0.15) = 0.15.
                    OTCore.INSTANCE.Time.Target = Mathf.Max(1f - t, c_slowDownTimeScale);
                    OTCore.INSTANCE.Time.Speed = .01f;
                }
                // player is not prepared for a big bomb so treat it as normal speed
                else
                {
                    OTCore.INSTANCE.Time.Target = 1f;
                    OTCore.INSTANCE.Time.Speed = 0f;
                }
            }
        }
    }

    void UpdateBounce()
    {
        // State time already grows by speed in LateUpdate and is multiplied by speed again here:
        // with Speed 2 the bounce path ends at state time 0.5, which is 0.25 s.
        float t = Mathf.Clamp01(m_stateTime * m_speed);

        transform.position = m_bouncePath.GetCatmullNormalizedPosition(t);

        // The time limit is measured in state time, so with Speed 2 the object is destroyed after
        // about 0.5 s of bouncing.
        if (m_stateTime > c_TTLAfterBounce)
        {
            UnityEngine.Object.DestroyImmediate(gameObject);
        }
    }
}
