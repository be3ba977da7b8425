/*
 * Spins a reward box: Animation starts a coroutine that turns the object about z each frame while
 * it stays active, and does nothing when isRewardBox is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    [Header("Reward UI")]
    public bool isRewardBox;
    public float speed;

    public void Animation()
    {
        if (isRewardBox)
        {
            StartCoroutine("Rotate");
        }
    }

    private IEnumerator Rotate()
    {
        while (gameObject.activeSelf)
        {
            // speed is degrees per frame, so the turn rate follows the frame rate.
            transform.Rotate(Vector3.forward, speed);
            yield return null;
        }
    }
}
