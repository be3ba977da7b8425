using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out pooled objects by name. An object comes out inactive, so its caller sets it up before
/// activating it, and goes back inactive. Pooled objects wait under this object, so it must stay
/// active for a popped object without a parent to run.
/// </summary>
public class ObjectPool : Singleton<ObjectPool>
{
    [Header("Pool Information")]
    public List<PooledObject> Pool = new List<PooledObject>();

    /// <summary>
    /// Reuses the oldest pushed object of the named pool, or clones the pool's prefab when none is
    /// waiting. An unknown name gives null.
    /// </summary>
    public GameObject PopFromPool(string ObjectName, Transform parent = null)
    {
        PooledObject PoolItem = GetPool(ObjectName);
        if (PoolItem == null)
        {
            Debug.Log(string.Format("ObjectPool: no pool named '{0}'", ObjectName));
            return null;
        }

        GameObject Item;
        if (PoolItem.PoolList.Count > 0)
        {
            Item = PoolItem.PoolList[0];
            PoolItem.PoolList.RemoveAt(0);
        }
        else
        {
            // The prefab is inactive, so the clone is too.
            Item = Object.Instantiate(PoolItem.Prefab, transform);
            Item.name = PoolItem.ObjectName;
        }

        if (parent != null)
        {
            Item.transform.SetParent(parent, false);
        }

        return Item;
    }

    /// <summary>
    /// Deactivates the object and keeps it for the next PopFromPool of that name. Without a parent
    /// it waits under this object. Pushing an object already waiting keeps one copy, so it is
    /// never handed out twice.
    /// </summary>
    public void PushToPool(string ObjectName, GameObject obj, Transform parent = null)
    {
        PooledObject PoolItem = GetPool(ObjectName);

        obj.SetActive(false);

        if (PoolItem == null)
        {
            Debug.Log(string.Format("ObjectPool: no pool named '{0}'", ObjectName));
            return;
        }

        if (parent != null)
        {
            obj.transform.SetParent(parent, false);
        }
        else
        {
            obj.transform.SetParent(transform, false);
        }

        if (!PoolItem.PoolList.Contains(obj))
        {
            PoolItem.PoolList.Add(obj);
        }
    }

    PooledObject GetPool(string ObjectName)
    {
        for (int i = 0; i < Pool.Count; i++)
        {
            if (Pool[i].ObjectName == ObjectName)
            {
                return Pool[i];
            }
        }
        return null;
    }
}
