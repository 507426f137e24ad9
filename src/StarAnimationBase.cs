using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared float-then-fly behaviour for collectable stars; a star counts as one collected when it
/// is destroyed after it stopped floating.
/// </summary>
public class StarAnimationBase : MonoBehaviour
{
    protected float dt;
    protected GameManager gameManager;
    protected bool floating;
    protected bool collided;
    protected Vector3 topLeftPosition;
    protected float speed;
    protected bool canCollide;

    // Start is called before the first frame update

    protected void Start()
    {
        floating = true;
        collided = false;
        // Top-left corner of the viewport in world space, where the star counter sits.
        topLeftPosition = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 0));
        speed = 0.1f;
        gameManager = GameManager.Instance;
        StartCoroutine(SetCanCollide());
    }

    // Update is called once per frame
    protected void Update()
    {
        dt += Time.deltaTime;
        if (floating)
        {
            transform.localPosition += new Vector3(0, Mathf.Sin(dt * 1.6f), 0) * 0.002f;
        }

        if (collided)
        {
            // Moves in world space toward the corner, by the distance left scaled by time.
            transform.position += (topLeftPosition - transform.position) * Time.deltaTime * speed + new Vector3(Mathf.Cos(dt * 2), 0, 0) * 0.005f;

            // Speed grows each frame so the flight accelerates.
            speed += Time.deltaTime * 0.5f;

            // Ends the flight when near the corner or close to the top edge.
            if (Vector3.Distance(transform.position, topLeftPosition) < 2 || transform.position.y > topLeftPosition.y - 0.2f)
            {
                collided = false;
                Destroy(gameObject);
            }
        }
    }

    protected IEnumerator SetCanCollide()
    {
        yield return new WaitForSeconds(0.2f);

        canCollide = true;
    }

    protected void SetCollided()
    {
        collided = true;
        floating = false;
        // Random phase so stars collected together wobble apart.
        dt += Random.Range(0.5f, 3);
    }
    protected void OnDestroy()
    {
        // Runs on any destroy, including scene unload, so only a star that was collected counts.
        if (!floating)
        {
            gameManager.IncrementStar();
        }
    }
}
