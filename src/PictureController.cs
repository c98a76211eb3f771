/*
 * Spawns effect prefabs at a given 2D position. Each method creates one prefab with identity
 * rotation and, in some cases, first asks the SoundController for a matching sound. The Vector2
 * argument converts to a world position with z set to zero. The new instances are neither parented
 * nor tracked here.
 */
using UnityEngine;

public class PictureController : MonoBehaviour
{
    public GameObject m_Exploison;
    public GameObject m_NormExpl;
    public GameObject m_ExploisonXL;
    public GameObject m_PlayerDead;
    public GameObject m_EnemyDead;
    public GameObject m_Blood;
    public GameObject m_Fire;
    
    /// <summary>
    /// Needed only by SpawnExpl, SpawnHitExpl, SpawnNormExpl, SpawnDead and SpawnBlood; the other
    /// methods never touch it.
    /// </summary>
    public SoundController m_SoundController;

    // Use this for initialization
    void Start ()
    {
		
	}

    public void SpawnExpl(Vector2 p_Post)
    {
        m_SoundController.EnemyExpl();
        Instantiate(m_Exploison, p_Post, Quaternion.identity);
    }
    /// <summary>
    /// Pairs the shared m_Exploison prefab with the blood sound rather than the explosion sound.
    /// </summary>
    public void SpawnHitExpl(Vector2 p_Post)
    {
        m_SoundController.EnemyBlood();
        Instantiate(m_Exploison, p_Post, Quaternion.identity);
    }
    public void SpawnNormExpl(Vector2 p_Post)
    {
        m_SoundController.EnemyExpl();
        Instantiate(m_NormExpl, p_Post, Quaternion.identity);
    }
    /// <summary>
    /// Creates the standard m_Exploison prefab, not m_ExploisonXL, and plays no sound.
    /// </summary>
    public void SpawnHitExplXL(Vector2 p_Post)
    {
        Instantiate(m_Exploison, p_Post, Quaternion.identity);
    }
    public void SpawnExplXL(Vector2 p_Post)
    {
        Instantiate(m_ExploisonXL, p_Post, Quaternion.identity);
    }
    public void SpawnDead(Vector2 p_Post)
    {
        m_SoundController.EnemyDead();
        Instantiate(m_Blood, p_Post, Quaternion.identity);
    }
    /// <summary>
    /// EnemyClear and ExplClear are silent: they reuse the blood and explosion prefabs without any
    /// sound call.
    /// </summary>
    public void EnemyClear(Vector2 p_Post)
    {
        Instantiate(m_Blood, p_Post, Quaternion.identity);
    }
    public void ExplClear(Vector2 p_Post)
    {
        Instantiate(m_Exploison, p_Post, Quaternion.identity);
    }
    public void SpawnBlood(Vector2 p_Post)
    {
        m_SoundController.EnemyBlood();
        Instantiate(m_Blood, p_Post, Quaternion.identity);
    }
    public void SpawnFire(Vector2 p_Post)
    {
        Instantiate(m_Fire, p_Post, Quaternion.identity);
    }
    public void SpawnPlayerDead(Vector2 p_Post)
    {
        Instantiate(m_PlayerDead, p_Post, Quaternion.identity);
    }
    public void SpawnEnemyDead(Vector2 p_Post)
    {
        Instantiate(m_EnemyDead, p_Post, Quaternion.identity);
    }
}
