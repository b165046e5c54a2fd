/*
 * State machine that fades a sprite's alpha in or out over FadeTime seconds and then returns to
 * the idle state. Fading out also deactivates the object at the end. Setting State resets the
 * timer and runs that state's init delegate, and Update then runs the state's update delegate each
 * frame.
 */
using UnityEngine;

[RequireComponent( typeof( SpriteRenderer ) )]
public class OTSpriteFade : MonoBehaviour
{
    public enum eState
    {
        none,
        fadein,
        fadeout,
        qty
    }
    private delegate void StateDelegate();
    StateDelegate[] m_stateDelegates;

    eState           m_state = eState.none;
    SpriteRenderer   m_sprite;

    float m_fadeTime = 1.0f;
    float m_stateTimer = 0.0f;

    public eState State { set { m_stateTimer = 0.0f; m_state = value; InitState(); } }
    public float FadeTime { get { return m_fadeTime; } set { m_fadeTime = value; } }

    /// <summary>
    /// Delegates are stored in pairs per state: init at 2*state and update at 2*state+1, so fadeout
    /// (2) uses slots 4 and 5. A new state needs two more slots in the array built in Awake.
    /// </summary>
    StateDelegate  InitState   { get { return m_stateDelegates[(int)m_state*2]; } }
    StateDelegate  UpdateState { get { return m_stateDelegates[(int)m_state*2+1]; } }

    void Awake()
    {
        m_sprite = GetComponent<SpriteRenderer>();
        m_stateDelegates = new StateDelegate[6];
        m_stateDelegates[0*2+0] = new StateDelegate( InitNone );
        m_stateDelegates[0*2+1] = new StateDelegate( UpdateNone );
        m_stateDelegates[1*2+0] = new StateDelegate( InitFadeIn );
        m_stateDelegates[1*2+1] = new StateDelegate( UpdateFadeIn );
        m_stateDelegates[2*2+0] = new StateDelegate( InitFadeOut );
        m_stateDelegates[2*2+1] = new StateDelegate( UpdateFadeOut );
    }

    void Update()
    {
        m_stateTimer += Time.deltaTime;
        UpdateState();
    }

    void SetAlpha( float alpha )
    {
        // Writes white into the RGB channels, so any tint on the sprite is replaced.
        m_sprite.color = new Color( 1.0f, 1.0f, 1.0f, alpha );
    }

    void InitNone(       ){}
    void UpdateNone(     ){}

    void InitFadeIn(     ){ gameObject.SetActive( true ); }
    void UpdateFadeIn(   )
    {
        float fadeRatio = Mathf.Clamp01( m_stateTimer/m_fadeTime );
        SetAlpha( fadeRatio );
        // Clamp01 returns exactly 1 once the timer reaches m_fadeTime, which ends the fade.
        if( fadeRatio == 1.0f ){ State = eState.none; }
    }

    void InitFadeOut(    ){ gameObject.SetActive( true ); }
    void UpdateFadeOut(  )
    {
        float fadeRatio = Mathf.Clamp01( m_stateTimer/m_fadeTime );
        SetAlpha( 1.0f-fadeRatio );
        if( fadeRatio == 1.0f )
        {
            gameObject.SetActive( false );
            State = eState.none;
        }
    }

}
