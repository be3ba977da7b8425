using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled subscriber icon of the free review. It rises from the spot it was placed at, then goes
/// back to the pool under ObjectName.
/// </summary>
public class Subscriber : MonoBehaviour
{
    [Header("Animation")]
    public string ObjectName = "Subscriber";

    // World units per second, and seconds before the icon returns to the pool.
    float RisingSpeed = 1f;
    float RisingTime = 1f;

    public void StartAnimation()
    {
        StartCoroutine("Rising");
    }

    IEnumerator Rising()
    {
        float TimeLeft = RisingTime;

        while (TimeLeft > 0)
        {
            transform.position += Vector3.up * RisingSpeed * Time.deltaTime;
            TimeLeft -= Time.deltaTime;

            yield return null;
        }
        Disapear();
    }

    void Disapear()
    {
        Singleton<ObjectPool>.Instance.PushToPool(ObjectName, gameObject, null);
    }
}
