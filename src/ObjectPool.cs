/*
 * Singleton pool that keeps one queue of inactive instances per prefab. GetInstance reuses a
 * queued instance or instantiates a new one, then activates it. ReleaseInstance returns an
 * instance to its prefab's queue, parents it under the pool and deactivates it. Each instance
 * records its source prefab when created, and release uses that to find the right queue. Awake
 * fills the queues from the Inspector prewarm list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool<ST, T> : SingletonBehaviour<ST> where ST : MonoBehaviour where T : Reusable
{
    private Transform mTransform;
    
    private Dictionary<T, Queue<T>> pool = new Dictionary<T, Queue<T>>();

    [SerializeField] public PrewarmData[] prewarmList = new PrewarmData[0];

    private void Awake()
    {
        mTransform = GetComponent<Transform>();
        
        for (int i = 0; i < prewarmList.Length; i++)
        {
            PrewarmData data = prewarmList[i];
            // Each listed prefab must be of type T, or the cast throws.
            Prewarm((T) data.prefab, data.count);
        }
    }

    public T GetInstance(T prefab)
    {
        T instance = null;
        Queue<T> queue = InitializePool(prefab);
        if (queue.Count == 0)
        {
            instance = CreateNew(prefab);
        }
        else
        {
            instance = queue.Dequeue();
        }

        instance.Activate();
        return instance;
    }

    public void ReleaseInstance(T instance)
    {
        // The instance must come from this pool, because its prefab key needs an existing queue.
        pool[(T) instance.prefab].Enqueue(instance);
        // worldPositionStays false keeps the instance's local layout values when it is reparented.
        instance.Transform.SetParent(mTransform, false);
        instance.Release();
        instance.Deactivate();
    }

    public void Prewarm(T prefab, int count)
    {
        InitializePool(prefab);
        for (int i = 0; i < count; i++)
        {
            ReleaseInstance(CreateNew(prefab));
        }
    }

    private Queue<T> InitializePool(T prefab)
    {
        if (!pool.ContainsKey(prefab))
        {
            pool[prefab] = new Queue<T>();
        }

        return pool[prefab];
    }

    private static T CreateNew(T prefab)
    {
        GameObject instanceGO = Instantiate(prefab.gameObject);
        T instance = instanceGO.GetComponent<T>();
        instance.prefab = prefab;
        instance.Deactivate();
        return instance;
    }
}
