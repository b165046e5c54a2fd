/*
 * Defines a Catmull-Rom path through child transforms and samples it by fraction of travelled
 * length rather than by spline parameter. Start builds a table mapping length fractions to
 * parameters, and GetCatmullNormalizedPosition interpolates through it at runtime. Outside play
 * mode, gizmo drawing reads the children's live positions instead.
 */
using UnityEngine;

public class ProjectilePath : MonoBehaviour
{
    const int c_nbSamples = 100;
    /// <summary>
    /// Number of parameter steps used to measure path length, five times finer than the lookup
    /// table.
    /// </summary>
    const int c_nbDistances = 500;
    Vector3[] m_childPositions;
    /// <summary>
    /// m_lookup[i] is the spline parameter at which i/c_nbSamples of the total path length has been
    /// travelled.
    /// </summary>
    float[] m_lookup = new float[c_nbSamples]; // contains normalized distance that corresponds to an equal sample from 0 to nbSamples

    void Start()
    {
        ComputeLookup();
    }

    void OnDrawGizmos()
    {
        Vector3 pos = GetCatmullPosition( 0.0f );
        for( int i = 1; i < c_nbSamples; ++i )
        {
            Vector3 posNew = GetCatmullPosition( i / (float)c_nbSamples );
            Gizmos.color = new Color( i / (float)c_nbSamples, 1.0f - i / (float)c_nbSamples, 0.0f );
            Gizmos.DrawLine( pos, posNew );
            pos = posNew;
        }
        Gizmos.DrawLine( pos, GetCatmullPosition(1.0f) );
    }

    void ComputeLookup()
    {
        // Child i is found by its three-digit name, for example 007. If that name is missing,
        // FindChild returns null and reading position throws.
        m_childPositions = new Vector3[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            m_childPositions[i] = transform.FindChild(i.ToString("D3")).position;
        }

        Vector3 prev = GetCatmullPosition(0.0f);
        float[] distanceArray = new float[c_nbDistances];
        distanceArray[0] = 0.0f;
        for (int i = 1; i < c_nbDistances; ++i)
        {
            Vector3 cur = GetCatmullPosition(i / (float)c_nbDistances);
            distanceArray[i] = distanceArray[i - 1] + Vector3.Distance(cur, prev);
            prev = cur;
        }

        // Dividing by the last cumulative length turns each entry into the fraction of measured
        // length covered at parameter i/500, from 0 up to 1.
        for (int i = 0; i < c_nbDistances; ++i)
        {
            distanceArray[i] /= distanceArray[c_nbDistances - 1];
        }

        m_lookup[0] = 0.0f;
        int lastIdx = 0;
        for (int i = 1; i < c_nbSamples; ++i)
        {
            // Fallback if no distance entry reaches the target; note it divides by c_nbSamples,
            // not c_nbDistances.
            m_lookup[i] = lastIdx / (float)c_nbSamples;
            // lastIdx is not reset between samples because the targets only increase, so the whole
            // scan over distanceArray is linear.
            for (; lastIdx < c_nbDistances; ++lastIdx)
            {
                if (distanceArray[lastIdx] >= i / (float)c_nbSamples)
                {
                    m_lookup[i] = lastIdx / (float)c_nbDistances;
                    break;
                }
            }
        }
    }

    public Vector3 GetCatmullNormalizedPosition( float norm )
    {
        // Example: norm 1.0 gives desiredSample 100, index clamped to 99, posB at the path end and
        // weight 1, so the end point is returned. Norm 0.5 gives index 50 and weight 0.
        float desiredSample = norm * c_nbSamples;
        int indexSample = Mathf.Clamp((int)(desiredSample), 0, m_lookup.Length-1);
        Vector3 posA = GetCatmullPosition(m_lookup[indexSample]);
        Vector3 posB = Vector3.zero;
        if( indexSample + 1 >= c_nbSamples )
        {
            posB = GetCatmullPosition(1.0f);
        }
        else
        {
            posB = GetCatmullPosition(m_lookup[Mathf.Clamp(indexSample+1, 0, c_nbSamples-1)]);
        }

        return Vector3.Lerp( posA, posB, desiredSample - indexSample );
    }

    Vector3 GetCatmullPosition(float norm)
    {
        if (norm > 1.0f) Debug.LogError("norm=" + norm);
        // With 5 children and norm 0.6, desiredChild is 2.4, idx0 is 2 and weight is 0.4, so
        // children 1 to 4 are used. Near either end the indices clamp, which repeats the end
        // child.
        float desiredChild = norm * (transform.childCount - 1.0f);
        int idx0 = (int)(desiredChild);
        float weight = desiredChild - idx0;

        int idxM1 = Mathf.Clamp(idx0 - 1, 0, transform.childCount - 1);
        int idx1 = Mathf.Clamp(idx0, 0, transform.childCount - 1);
        int idx2 = Mathf.Clamp(idx0 + 1, 0, transform.childCount - 1);
        int idx3 = Mathf.Clamp(idx0 + 2, 0, transform.childCount - 1);

        if( !Application.isPlaying ) // Because editor positions are not updated from fixed update.
        {
            return Interpolation.CatmullRom(transform.GetChild(idxM1).position, transform.GetChild(idx1).position, transform.GetChild(idx2).position, transform.GetChild(idx3).position, weight);
        }
        else
        {
            // m_childPositions is filled by ComputeLookup in Start, so play-mode calls must come
            // after Start.
            return Interpolation.CatmullRom(m_childPositions[idxM1],
                                            m_childPositions[idx1],
                                            m_childPositions[idx2],
                                            m_childPositions[idx3],
                                            weight);
        }
    }
}
