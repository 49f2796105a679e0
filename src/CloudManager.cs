/*
 * Spawns one small, one medium and one large cloud from their pools at Start, each at a random x
 * further right the larger it is, and at a height offset from CloudSpawnPosition.
 */
using System.Collections.Generic;
using UnityEngine;
public class CloudManager : MonoBehaviour
{
    public float MinSecondsToWait = 5f;
    public float MaxSecondsToWait = 15f;
    public Transform CloudSpawnPosition;
    public ObjectPool smallPool;
    public ObjectPool mediumPool;
    public ObjectPool largePool;

    List<GameObject> clouds = new List<GameObject>();

    int cloudChoice;

    // Start is called before the first frame update
    void Start()
    {
        // Runs once per scene load; no other call to MakeCloud appears here.
        MakeCloud();
    }
    void MakeCloud()
    {
        // Random.Range with int arguments excludes the maximum, so x is 20 to 24 here, 50 to 54
        // for medium and 80 to 84 for large.
        GameObject smallGO = smallPool.Create(new Vector3(Random.Range(20, 25), CloudSpawnPosition.position.y - 1.55f, 0));
        // Only non-null results from the pool are kept in clouds.
        if (smallGO != null)
        {
            clouds.Add(smallGO);
        }

        GameObject mediumGO = mediumPool.Create(new Vector3(Random.Range(50, 55), CloudSpawnPosition.position.y, 0));
        if (mediumGO != null)
        {
            clouds.Add(mediumGO);
        }

        GameObject largeGO = largePool.Create(new Vector3(Random.Range(80, 85), CloudSpawnPosition.position.y - .45f, 0));
        if (largeGO != null)
        {
            clouds.Add(largeGO);
        }
    }
}
