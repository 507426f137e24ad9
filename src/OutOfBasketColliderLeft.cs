/*
 * Moves a basket ring sideways after scores into its own basket, staying within 0.4 units either
 * side of where it started. Start records that position and the bounds, picks a random first
 * direction and subscribes to GameManager's score and reset events. A qualifying score picks a
 * target, alternating left and right. After a 0.4-second delay, Update eases the ring toward that
 * target. A reset sends the ring back to its start the same way.
 */
using System.Collections;
using UnityEngine;

public class OutOfBasketColliderLeft : MonoBehaviour
{
    private GameManager gameManager;
    private GameUtils gameUtils;
    private bool moveTheRing = false;
    private Vector2 newRingLocation;
    private Vector2 startRingLocation;
    private float distCovered;
    private float journeyLength;
    private float speed;
    /// <summary>
    /// Chooses which basket's scores this ring reacts to: LEFT answers BasketLeft, and RIGHT
    /// answers BasketRight.
    /// </summary>
    public GameUtils.MovementSide BasketSide;
    /// <summary>
    /// Direction of the next move; each move flips it, so moves alternate.
    /// </summary>
    private GameUtils.MovementSide moveDricetion;

    private float leftBound = 0;
    private float rightBound = 0; 

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameManager.Instance;
        gameUtils = GameUtils.Instance;

        moveDricetion = LogicHelper.RandomEnumValue<GameUtils.MovementSide>();

        // The bounds are fixed from the local x at Start; for example, x 1.0 gives 0.6 to 1.4.
        leftBound = this.transform.localPosition.x - 0.4f;
        rightBound = this.transform.localPosition.x + 0.4f;

        speed = 0.4f;
        startRingLocation = this.transform.localPosition;
        gameManager.updateScore += UpdateScore;
        gameManager.resetGame += ResetGame;
    }

    private void UpdateScore(bool isPerfect, int score, string basketSide)
    {
        switch (BasketSide)
        {
            case GameUtils.MovementSide.LEFT:
                if (basketSide.Equals(GameUtils.Baskets.BasketLeft.ToString()))
                {
                    if (RandomMoveDecision(score))
                    {
                        NewDirectionVectorVectore();
                    }
                }

                break;
            case GameUtils.MovementSide.RIGHT:
                if (basketSide.Equals(GameUtils.Baskets.BasketRight.ToString()))
                {
                   if(RandomMoveDecision(score))
                   {
                        NewDirectionVectorVectore();
                   }

                }

                break;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("collided");
    }

    void Update()
    {
        if(moveTheRing)
        {
            // Distance moved equals elapsed time times speed..
            distCovered += Time.deltaTime * speed;

            // Fraction of journey completed equals current distance divided by total distance.
            float fracJourney = distCovered / journeyLength;

            // Set our position as a fraction of the distance between the markers.
            transform.localPosition = Vector3.Lerp(this.transform.localPosition, newRingLocation, fracJourney);

            // The stop test uses the distance, not the fraction, so at speed 0.4 each move lasts
            // about 2.45 seconds whatever its length. The lerp restarts from the current position
            // each frame, so the ring eases in.
            if (distCovered > 0.98f)
            {
                distCovered = 0;
                moveTheRing = false;
            }
        }
    }

    private void NewDirectionVectorVectore()
    {
        // Example with bounds 0.6 to 1.4 at x 1.0: a move left with rand 0.3 targets 0.7, and the
        // next move right with rand 0.35 targets 1.05. Every target has y 0.
        float rand = Random.Range(0.2f, 0.4f);

        switch (moveDricetion)
        {
            case GameUtils.MovementSide.LEFT:
                moveDricetion = GameUtils.MovementSide.RIGHT;

                // When the step would reach the bound the ring is aimed at the bound instead.
                if (this.transform.localPosition.x - rand <= leftBound)
                {
                    newRingLocation = new Vector2(leftBound, 0);
                    break;
                }
                else
                {
                    newRingLocation = new Vector2(this.transform.localPosition.x - rand, 0);
                }

                break;
            case GameUtils.MovementSide.RIGHT:
                moveDricetion = GameUtils.MovementSide.LEFT;

                if (this.transform.localPosition.x + rand >= rightBound)
                {
                    newRingLocation = new Vector2(rightBound, 0);
                    break;
                }
                else
                {
                    newRingLocation = new Vector2(this.transform.localPosition.x + rand, 0);
                }

                break;
        }

        // Used in Update to turn the distance covered into a lerp fraction.
        journeyLength = Vector3.Distance(this.transform.localPosition, newRingLocation);

        distCovered = 0; 

        StartCoroutine(StartMoving());
    }

    private bool RandomMoveDecision(int score)
    {
        if(gameUtils.GameOn && score> gameUtils.GetMovmentThreashold())
        {
            var randomPercent = UnityEngine.Random.Range(0f, 1f);

            // score / 50 is integer division. Below 50 the bar is 0.25, a 75% chance to move; from
            // 50 up the bar drops below zero, so every qualifying score moves the ring.
            if (randomPercent > (0.25f - score / 50))
            {
                AddToMovementThreashold(score);
                return true;
            }
        }

        return false;
    }

    private void AddToMovementThreashold(int score)
    {
        // Raises the score needed for the next move, because Random.Range with ints excludes the
        // max. Under 25 it adds 2 or 3, so a score of 10 sets 12 or 13. From 25 to 44 it adds 0 or
        // 1. At 45 or more the threshold is left alone.
        if(score < 25)
        {
            gameUtils.SetMovmentThreashold(score + UnityEngine.Random.Range(2, 4));
        }
        else if (score < 45)
        {
            gameUtils.SetMovmentThreashold(score + UnityEngine.Random.Range(0, 2));
        }
    }

    private void ResetGame()
    {
        // GameManager has already restored the shared threshold by the time this runs.
        newRingLocation = startRingLocation;

        journeyLength = Vector3.Distance(this.transform.localPosition, newRingLocation);

        distCovered = 0;

        StartCoroutine(StartMoving());
    }

    IEnumerator StartMoving()
    {
        yield return new WaitForSeconds(0.4f);

        moveTheRing = true;
    }
}
