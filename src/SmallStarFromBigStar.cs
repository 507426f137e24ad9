using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A star that starts flying to the counter at once instead of waiting for a collision.
/// </summary>
public class SmallStarFromBigStar : StarAnimationBase
{
    void Start()
    {
        base.Start();
        // It flies at once, so it counts as collected when destroyed.
        floating = false;

        StartCoroutine(AnimatStar());
        // The random phase offset keeps the side wobble of several stars out of step.
        dt += Random.Range(0.5f, 3);
    }

    /// <summary>
    /// Empty Update hides the base one, so the floating bob and collision flight never run here.
    /// </summary>
    void Update()
    { 
    }

    IEnumerator AnimatStar()
    {
        while (true)
        {
            yield return null;

            // The coroutine steps once a frame and scales by that frame's deltaTime.
            dt += Time.deltaTime;
            transform.position += (topLeftPosition - transform.position) * Time.deltaTime * speed + new Vector3(Mathf.Cos(dt * 2), 0, 0) * 0.005f;

            speed += Time.deltaTime * 0.5f;
           
            // Destroying it triggers OnDestroy, which adds one star.
            if (Vector3.Distance(transform.position, topLeftPosition) < 2 || transform.position.y > topLeftPosition.y - 0.2f)
            {
                Destroy(gameObject);
            }
        }
    }
}
