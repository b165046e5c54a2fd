/*
 * Finds template projectiles among this object's children in Start: Bomb, NightBomb, and one per
 * fruit type under Originals. It makes clones of them on request. Thrown clones take
 * EnemyManager's throw force as their speed and are parented under Clones. Result clones used for
 * display go on the GUI layer and the UI sorting layer. Start must run before any clone call,
 * because it fills the template fields.
 */
using UnityEngine;

public class ProjectileManager : MonoBehaviour
{
    Projectile m_bombProjectile;
    Projectile m_nightBombProjectile;
    Projectile[] m_originalProjectiles;
    Transform m_clonesTransform;

    // Use this for initialization
    void Start()
    {
        m_bombProjectile = gameObject.transform.FindChild("Bomb").GetComponent<Projectile>();
        m_nightBombProjectile = gameObject.transform.FindChild("NightBomb").GetComponent<Projectile>();
        m_originalProjectiles = gameObject.transform.FindChild("Originals").GetComponentsInChildren<Projectile>();

        m_clonesTransform = gameObject.transform.FindChild("Clones");

        // Sized by eFruitType.qty and indexed by each template's FruitType, so each fruit type
        // needs one template; with duplicates the last one found wins, and a missing type stays
        // null and cloning it throws.
        m_originalProjectiles = new Projectile[(int)Projectile.eFruitType.qty];
        foreach (Projectile projectile in gameObject.transform.FindChild("Originals").GetComponentsInChildren<Projectile>())
        {
            m_originalProjectiles[(int)projectile.FruitType] = projectile;
        }
    }

    public int NbFruitTypes()
    {
        // Always returns the array length, qty (18), however many templates were found.
        return m_originalProjectiles.Length;
    }

    public Projectile GetOriginalProjectile(Projectile.eFruitType type)
    {
        return m_originalProjectiles[(int)type];
    }

    public GameObject CloneFinalProjectile(Projectile.eFruitType type)
    {
        // Copies the template directly and sets the order 5 within the UI sorting layer; unlike
        // the thrown clones, it is not parented under Clones.
        GameObject clone = Instantiate(m_originalProjectiles[(int)type].gameObject) as GameObject;

        clone.GetComponent<Projectile>().FruitType = type;
        clone.GetComponent<Projectile>().Type = Projectile.eType.result;
        clone.GetComponent<Projectile>().IsOriginal = false;

        // Result clones go on the GUI layer and the UI sorting layer, apart from thrown items.
        clone.layer = (int)eLayer.GUI;
        clone.renderer.sortingLayerID = (int)eSortingLayer.UI;
        clone.renderer.sortingOrder = 5;


        return clone;
    }

    public GameObject CloneResultsProjectile(Projectile.eFruitType type)
    {
        // Starts from a fruit clone and then replaces its type with result and its material with
        // FruitShadows; unlike CloneFinalProjectile, it sets no sorting order.
        GameObject clone = CloneProjectile(type);
        clone.GetComponent<Projectile>().FruitType = type;
        clone.GetComponent<Projectile>().Type = Projectile.eType.result;

        clone.layer = (int)eLayer.GUI;
        clone.renderer.sharedMaterial = Resources.Load<Material>("Materials/FruitShadows");
        clone.renderer.sortingLayerID = (int)eSortingLayer.UI;

        return clone;
    }

    public GameObject InstantiateBomb()
    {
        GameObject clone = null;
        // Night waves use the NightBomb template and all other waves use Bomb.
        if (Game.INSTANCE.GetCurrentWave().IsNight)
        {
            clone = Instantiate(m_nightBombProjectile.gameObject) as GameObject;
        }
        else
        {
            clone = Instantiate(m_bombProjectile.gameObject) as GameObject;
        }
        clone.GetComponent<Projectile>().Speed = Game.INSTANCE.EnemyManager.ThrowForce;
        clone.GetComponent<Projectile>().Type = Projectile.eType.bomb;
        clone.GetComponent<Projectile>().IsOriginal = false;

        clone.transform.parent = m_clonesTransform.transform;

        return clone;
    }

    public GameObject InstantiateRandomProjectile()
    {
        // The int overload of Random.Range excludes the maximum, so any fruit type from 0 to 17
        // can be picked.
        return InstantiateSpecificProjectile((Projectile.eFruitType)Random.Range(0, m_originalProjectiles.Length));
    }

    public GameObject InstantiateSpecificProjectile(Projectile.eFruitType type)
    {

        GameObject clone = CloneProjectile(type);
        clone.GetComponent<Projectile>().Speed = Game.INSTANCE.EnemyManager.ThrowForce;

        clone.transform.parent = m_clonesTransform.transform;

        return clone;
    }

    /// <summary>
    /// Shared by the thrown and result fruit clones; clearing IsOriginal lets the clone's
    /// LateUpdate run.
    /// </summary>
    GameObject CloneProjectile(Projectile.eFruitType type)
    {
        GameObject clone = Instantiate(m_originalProjectiles[(int)type].gameObject) as GameObject;

        clone.GetComponent<Projectile>().FruitType = type;
        clone.GetComponent<Projectile>().Type = Projectile.eType.fruit;
        clone.GetComponent<Projectile>().IsOriginal = false;

        return clone;
    }
}
