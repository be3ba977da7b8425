using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool of ObjectPool: the key its callers name, the prefab a new copy is cloned from, and the
/// copies pushed back and waiting, all inactive.
/// </summary>
[System.Serializable]
public class PooledObject
{
    public string ObjectName;

    // The prefab is kept inactive by the scene, so a fresh clone wakes only when its caller
    // activates it, after its fields are set.
    public GameObject Prefab;

    public List<GameObject> PoolList = new List<GameObject>();
}
