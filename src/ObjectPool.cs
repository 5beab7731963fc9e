/*
 * Keeps named pools of inactive clones of a prefab. NewObjectPool registers a key, deactivates the
 * prefab and fills the queue ahead of time. GetObject takes an idle clone from the queue, or
 * creates a new one while the pool is under its cap. PutObject deactivates a clone, resets its
 * local transform and queues it again. Clones take their key as their name, so PutObject can find
 * the pool from the object's name when no name is given.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    private Dictionary<string, Pool> m_AllPools = new Dictionary<string, Pool>();

    private class Pool
    {
        public Pool(GameObject prefab)
        {
            this.prefab = prefab;
            this.objs = new Queue<GameObject>();
            this.currCount = 0;
        }

        public GameObject prefab { get; set; }

        public Queue<GameObject> objs { get; set; }

        /// <summary>
        /// Counts every clone this pool has created, idle or in use; only new instantiations raise
        /// it.
        /// </summary>
        public int currCount { get; set; }

        /// <summary>
        /// 0 means there is no cap on creating clones.
        /// </summary>
        public int maximum { get; set; }
    }

    public void NewObjectPool(string fileName, GameObject prefab, int defaultCount = 1, int maximum = 0)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return;
        }

        if (m_AllPools == null)
        {
            m_AllPools = new Dictionary<string, Pool>();
        }

        // A repeated key is ignored, and the first prefab and its clones are kept.
        if (m_AllPools.ContainsKey(fileName))
        {
            return;
        }

        if (prefab == null)
        {
            return;
        }

        Pool pool = new Pool(prefab);
        pool.maximum = maximum;
        // Deactivating the prefab makes every clone start out inactive.
        pool.prefab.gameObject.SetActive(false);

        for (int i = 0; i < defaultCount; i++)
        {
            GameObject go = GameObject.Instantiate(prefab);
            go.name = fileName;
            go.gameObject.SetActive(false);

            pool.objs.Enqueue(go);
            pool.currCount++;
        }

        m_AllPools.Add(fileName, pool);
    }

    public GameObject GetObject(string fileName, bool autoActive = true)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return null;
        }

        if (m_AllPools == null)
        {
            return null;
        }

        if (!m_AllPools.ContainsKey(fileName))
        {
            return null;
        }

        var pool = m_AllPools[fileName];
        if (ReferenceEquals(pool.prefab, null))
        {
            return null;
        }

        GameObject go = null;
        // Idle clones are reused first, and a new one is made only when maximum is 0 or currCount
        // is below it; with maximum 3, currCount 3 and an empty queue, null is returned.
        if (pool.objs.Count > 0)
        {
            go = pool.objs.Dequeue();
            go.gameObject.SetActive(autoActive);
        } 
        else if (pool.maximum == 0 || pool.currCount < pool.maximum)
        {
            go = GameObject.Instantiate(pool.prefab);
            go.name = fileName;
            go.gameObject.SetActive(autoActive);
            pool.currCount++;
        }

        return go;
    }

    public void PutObject(GameObject go, string objName = "")
    {
        if (go == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(objName))
        {
            // Falls back to the object's name, which matches the key for clones that this class
            // created.
            objName = go.name;
        }

        if (!m_AllPools.ContainsKey(objName))
        {
            // An object with no matching pool is destroyed instead of kept.
            GameObject.Destroy(go);
            return;
        }

        if (m_AllPools == null)
        {
            GameObject.Destroy(go);
            return;
        }
        
        var pool = m_AllPools[objName];
        go.gameObject.SetActive(false);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        pool.objs.Enqueue(go);
    }
}
