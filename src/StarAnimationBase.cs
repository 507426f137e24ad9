using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared float-then-fly behaviour for collectable stars; every destroyed star counts as one
/// collected.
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
            // Moves by the target position itself scaled by time, not toward it, so the path
            // depends on where that corner lies in world space.
            transform.localPosition += topLeftPosition * Time.deltaTime * speed + new Vector3(Mathf.Cos(dt * 2), 0, 0) * 0.005f;

            // Speed grows each frame so the flight accelerates.
            speed += Time.deltaTime * 0.5f;

            // Ends the flight when near the corner or close to the top edge.
            if (Vector3.Distance(transform.localPosition, topLeftPosition) < 2 || transform.localPosition.y > topLeftPosition.y - 0.2f)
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
        // Runs on any destroy, including scene unload, so each such destroy also counts a star.
        gameManager.IncrementStar();
    }
}
