/*
 * A pooled confetti piece: it takes a random colour, gets an upward and sideways impulse, flips by
 * squashing its height each frame, and returns itself to the pool after a random count of frames.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CelebrationInformation : MonoBehaviour
{
    public string ObjectName;
    public Rigidbody2D rigidbody2D;
    public List<Color32> Color = new List<Color32>();

    /// <summary>
    /// Inside this class Time means this field, not UnityEngine.Time.
    /// </summary>
    public float Time;

    void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
    }

    public void Start_Effect()
    {
        // Picks from the first five colours only, so the list needs at least five entries.
        int rand = UnityEngine.Random.Range(0,5);
        GetComponent<SpriteRenderer>().color = Color[rand];

        transform.localScale = new Vector2(0.03f, 0.03f);
        Time = UnityEngine.Random.Range(4f, 6f);
        StartCoroutine("GoDisapear");
    }

    public void AddForceRight()
    {
        float force = UnityEngine.Random.Range(1f, 2f);
        rigidbody2D.AddForce(transform.up * force, ForceMode2D.Impulse);
        rigidbody2D.AddForce(transform.right * force * 0.5f, ForceMode2D.Impulse);
    }

    public void AddForceLeft()
    {
        float force = UnityEngine.Random.Range(1f, 2f);
        rigidbody2D.AddForce(transform.up * force, ForceMode2D.Impulse);
        rigidbody2D.AddForce(transform.right * -force * 0.5f, ForceMode2D.Impulse);
    }

    IEnumerator GoDisapear()
    {
        while (Time > 0)
        {
            // Counts down a fixed 1/60 per frame, so 4 to 6 means 240 to 360 frames whatever the
            // frame rate.
            Time -= 0.016666668f;

            // Height drops 0.0005 per frame from 0.03 to -0.03, 120 frames, then snaps back,
            // giving a repeating flip.
            float scaleY = transform.localScale.y - 0.0005f;
            transform.localScale = new Vector2(0.03f, scaleY);

            if (transform.localScale.y <= -0.03f)
            {
                transform.localScale = new Vector2(0.03f, 0.03f);
            }

            if(Time<=0)
            {
                Disapear();
            }

            yield return null;
        }
    }

    public void Disapear()
    {
        Singleton<ObjectPool>.Instance.PushToPool(ObjectName, gameObject, null);
        gameObject.SetActive(false);
    }
}
