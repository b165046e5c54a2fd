/*
 * Creates a Sounds child holding one audio source loaded from Audio/monkey_spawn, which Spawn
 * plays; EnemyManager calls it for every smoke puff.
 */
using UnityEngine;

public class EnemySounds : MonoBehaviour
{
  #region Members
  private GameObject m_rootSounds;

  private AudioSource m_asSpawn;
  #endregion

  void Awake()
  {
    m_rootSounds = new GameObject("Sounds");
    m_rootSounds.transform.parent = transform;

    m_asSpawn = CreateAudioSource("ouch", "Audio/monkey_spawn");
  }
  
  public void Spawn()
  {
    m_asSpawn.Play();
  }
  
  /// <summary>
  /// Each source gets its own child under m_rootSounds, so Awake must create that root first.
  /// </summary>
  private AudioSource CreateAudioSource(string name, string path)
  {
    GameObject objSound = new GameObject(name);
    objSound.transform.parent = m_rootSounds.transform;
    AudioSource asSound = objSound.AddComponent<AudioSource>();
    asSound.clip = Resources.Load<AudioClip>(path);

    return asSound;
  }
}
