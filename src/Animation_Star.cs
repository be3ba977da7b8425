/*
 * Animates a pooled star: it grows from a small size while spinning, then shrinks while drifting
 * toward the settings menu object, and returns itself to the pool under ObjectName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Animation_Star : MonoBehaviour
{
    [Header("Animation")]
    public string ObjectName;

    /// <summary>
    /// Resets scale so a reused star starts small each time.
    /// </summary>
    public void Start_StarAnimation()
    {
        transform.localScale = new Vector3(0.1f, 0, 1);
        StartCoroutine("Star_BecomeBigger");
    }

    IEnumerator Star_BecomeBigger()
    {
        // Grows 0.05 per frame from 0.1, about 18 frames to full size.
        while (transform.localScale.x < 1)
        {
            float scale = transform.localScale.x + 0.05f;
            transform.localScale = new Vector2(scale, scale);

            transform.Rotate(Vector3.forward, 2f);

            yield return null;
        }
        StartCoroutine("Star_Moving");
    }

    IEnumerator Star_Moving()
    {
        // Shrinks 0.04 per frame from about 1 to 0.1, roughly 23 frames, moving at most 2 units
        // per second toward the target, so it may stop short of it.
        while (transform.localScale.x > 0.1f)
        {
            float scale = transform.localScale.x - 0.04f;
            transform.localScale = new Vector2(scale, scale);

            var dir = MenuManager.Instance.Setting.transform.position - transform.position;

            var move = dir.normalized;

            var distance = dir.magnitude;

            if (distance > 2 * Time.deltaTime)
            {
                move *= 2 * Time.deltaTime;
            }
            else
            {
                move *= distance;
            }
            transform.position += move;


            transform.Rotate(Vector3.forward, 2f);

            yield return null;
        }
        Disapear();
    }

    public void Disapear()
    {
        Singleton<ObjectPool>.Instance.PushToPool(ObjectName, gameObject, null);
        gameObject.SetActive(false);
    }
}
