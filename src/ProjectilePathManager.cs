/*
 * Collects the ProjectilePath components under the Throw, Wind, Bounce and Trophies containers in
 * Start and hands them out. Throw and wind paths are returned by index, while bounce and trophy
 * paths are picked at random. The singleton is assigned in Start, so INSTANCE is null for anything
 * running before then.
 */
using UnityEngine;

public class ProjectilePathManager : MonoBehaviour
{
    ProjectilePath[] m_arThrowPaths = new ProjectilePath[3];
    ProjectilePath[] m_arWindPaths = new ProjectilePath[3];
    ProjectilePath[] m_arBouncePaths;
    ProjectilePath[] m_arTrophyPaths0;
    ProjectilePath[] m_arTrophyPaths1;
    ProjectilePath[] m_arTrophyPaths2;

    static ProjectilePathManager m_instance = null;
    public static ProjectilePathManager INSTANCE { get { return m_instance; } }
    void Start()
    {
        m_instance = this;

        Transform container = transform.FindChild("Throw");
        Transform windContainer = transform.FindChild("Wind");
        // Throw and Wind must each have children named 0, 1 and 2 carrying a ProjectilePath.
        // GetThrowPath and GetWindPath accept only those indices.
        for (int i = 0; i < 3; i++)
        {
            m_arThrowPaths[i] = container.FindChild(i.ToString()).GetComponent<ProjectilePath>();
            m_arWindPaths[i] = windContainer.FindChild(i.ToString()).GetComponent<ProjectilePath>();
        }

        // bounce
        Transform bounceContainer = transform.FindChild("Bounce");
        m_arBouncePaths = bounceContainer.GetComponentsInChildren<ProjectilePath>();

        // trophies
        Transform trophyContainer = transform.FindChild("Trophies");
        m_arTrophyPaths0 = trophyContainer.FindChild("0").GetComponentsInChildren<ProjectilePath>();
        m_arTrophyPaths1 = trophyContainer.FindChild("1").GetComponentsInChildren<ProjectilePath>();
        m_arTrophyPaths2 = trophyContainer.FindChild("2").GetComponentsInChildren<ProjectilePath>();
    }

    public ProjectilePath GetThrowPath( int idx )
    {
        return m_arThrowPaths[idx];
    }

    public ProjectilePath GetWindPath(int idx)
    {
        return m_arWindPaths[idx];
    }

    public ProjectilePath GetRandomBouncePath()
    {
        // Integer Random.Range excludes its upper bound, so every element can be chosen. An empty
        // array makes index 0 throw.
        return m_arBouncePaths[Random.Range( 0, m_arBouncePaths.Length )];
    }

    public ProjectilePath GetTrophyRandomPath( int trophyShape )
    {
        ProjectilePath[] arTrophies;
        // Any shape other than 0 or 1, including negatives, uses the third set.
        if( trophyShape == 0 )
            arTrophies = m_arTrophyPaths0;
        else if (trophyShape == 1)
            arTrophies = m_arTrophyPaths1;
        else
            arTrophies = m_arTrophyPaths2;

        return arTrophies[Random.Range( 0, arTrophies.Length )];
    }
}
