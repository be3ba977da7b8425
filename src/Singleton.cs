using UnityEngine;

/// <summary>
/// Base for a manager that is reached through a static Instance. The last copy to wake becomes
/// Instance, the same as the managers that set their own Instance in Awake, so only one of each is
/// expected per scene. Both ObjectPool.Instance and Singleton<ObjectPool>.Instance name this field.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance;

    protected virtual void Awake()
    {
        Instance = this as T;
    }
}
