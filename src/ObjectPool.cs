using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps poolSize inactive copies of prefab. Create shows a free one at a position, and its
/// PooledObject gives it back.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public GameObject prefab;
    public int poolSize = 10;

    List<GameObject> pooledObjects = new List<GameObject>();

    private void Awake()
    {
        for (int i = 0; i < poolSize; i++)
        {
            GameObject pooled = Instantiate(prefab, transform);
            pooled.AddComponent<PooledObject>();
            pooled.SetActive(false);
            pooledObjects.Add(pooled);
        }
    }

    /// <summary>
    /// Returns null when every copy is in use.
    /// </summary>
    public GameObject Create(Vector3 position)
    {
        GameObject free = pooledObjects.Find(pooled => !pooled.activeSelf);
        if (free != null)
        {
            free.transform.position = position;
            free.SetActive(true);
        }
        return free;
    }

    public class PooledObject : MonoBehaviour
    {
        public void Release()
        {
            gameObject.SetActive(false);
        }
    }
}
