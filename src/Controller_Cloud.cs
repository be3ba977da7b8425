/*
 * Sends a pooled cloud across the sky along one of four lanes and pools it again at the far end.
 * GoSetting picks a random sprite, size, side and lane from GroupManager's arrays, places the
 * cloud at that lane's start and starts a coroutine that steps it toward the matching end point
 * each frame. On arrival Moving_ReturnObject resets flip and scale before pooling.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;

public class Controller_Cloud : MonoBehaviour
{
    [Header("Cloud Information")]
    public string ObjectName;
    public Transform TargetPosition;
    public float CloudSpeed;

    public void GoSetting()
    {
        // Int Range excludes its upper bound, giving image 0 to 2, side 0 or 1 and lane 0 to 3.
        // GroupManager needs at least three images and four points in each start and end array.
        int CloudImageIndex = UnityEngine.Random.Range(0, 3);
        int CloudDir = UnityEngine.Random.Range(0, 2);
        int CloudPos = UnityEngine.Random.Range(0, 4);
        float SizeNum = UnityEngine.Random.Range(0.1f, 0.5f);

        this.GetComponent<SpriteRenderer>().sprite = GroupManager.Instance.CloudImage[CloudImageIndex];
        this.transform.localScale = new Vector2(SizeNum, SizeNum);

        if (CloudDir == 0)
        {
            this.transform.position = GroupManager.Instance.LeftStart[CloudPos].position;
            TargetPosition = GroupManager.Instance.LeftEnd[CloudPos];
        }
        else
        {
            this.transform.position = GroupManager.Instance.RightStart[CloudPos].position;
            TargetPosition = GroupManager.Instance.RightEnd[CloudPos];
            // Only right-side clouds are flipped, which is why Moving_ReturnObject clears flipX
            // before reuse.
            this.GetComponent<SpriteRenderer>().flipX = true;
        }

        StartCoroutine("CloudMoveMoveCoroutine");
    }

    IEnumerator CloudMoveMoveCoroutine()
    {
        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dir = TargetPosition.transform.position - transform.position;
            Vector3 direction = dir.normalized;

            float distance = dir.magnitude;

            if (distance > CloudSpeed * Time.deltaTime)
            {
                direction = direction * CloudSpeed * Time.deltaTime;
            }
            else
            {
                direction = direction * distance;
                isMoving = false;
            }
            transform.position += direction;

            yield return null;
        }

        Moving_ReturnObject();
    }

    public void Moving_ReturnObject()
    {
        StopAllCoroutines();
        this.GetComponent<SpriteRenderer>().flipX = false;
        this.transform.localScale = new Vector2(1, 1);
        TargetPosition = null;


        Singleton<ObjectPool>.Instance.PushToPool(ObjectName, this.gameObject);
        this.gameObject.SetActive(false);
    }
}
