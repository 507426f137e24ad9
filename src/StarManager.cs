/*
 * Spawns bonus stars on a randomly chosen basket in response to GameManager score updates. Three
 * perfect baskets in a row produce a big star. Otherwise, passing a moving score threshold
 * produces a small star. Either outcome raises the threshold by 5 to 8. A star becomes a child of
 * its basket: a big one sits at the basket position, and a small one gets a random offset above
 * it. ResetGame restores the counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarManager : MonoBehaviour {

    GameManager gameManager;
    GameUtils gameUtils;
    [SerializeField] GameObject rightBasket;
    [SerializeField] GameObject leftBasket;

    /// <summary>
    /// This is the score that a small star requires the player to exceed; it starts at 5.
    /// </summary>
    int scoreThreashold;
    bool toGenerate;
    int perfectCount;
    
	// Use this for initialization
	void Start () {
        gameManager = GameManager.Instance;
        gameUtils = GameUtils.Instance;
        gameManager.updateScore += UpdateScore;
        gameManager.resetGame += ResetGame;
        perfectCount = 0;
        scoreThreashold = 5;
	}
    
    void UpdateScore( bool isPerfect, int score, string basketSide)
    {
        // ToGenerateBig must run on every update because it also resets the streak on a
        // non-perfect basket. When it fires, the small check is skipped for that update.
        if( ToGenerateBig(isPerfect))
        {
            StartCoroutine(GenerateStar(GameUtils.StarSize.BIG));
        }
        else if(ToGenerateSmall(score))
        {
            StartCoroutine(GenerateStar(GameUtils.StarSize.SMALL));
        }
    }

    IEnumerator GenerateStar( GameUtils.StarSize type)
    {
        switch (type)
        {
            case GameUtils.StarSize.SMALL:
                GenerateSideSelection(gameUtils.GetStar(type));
                break;
            case GameUtils.StarSize.BIG:
                GenerateSideSelection(gameUtils.GetStar(type));
                break;
        }        
        // The coroutine finishes in its first frame.
        yield return null;
    }
    
    void ResetGame()
    {
        toGenerate = false;
        perfectCount = 0;
        scoreThreashold = 5;
    }

    void GenerateSideSelection( GameObject star)
    {
        // A MovementSide value other than LEFT or RIGHT spawns nothing.
        switch (LogicHelper.RandomEnumValue<GameUtils.MovementSide>())
        {
            case GameUtils.MovementSide.LEFT:
                GeneratStar(leftBasket, star);
                break;
            case GameUtils.MovementSide.RIGHT:
                GeneratStar(rightBasket, star);
                break;
            default:
                break;
        }
    }

    void GeneratStar(GameObject basket, GameObject star)
    {
        // The basket's localPosition is passed as the spawn position. Setting parent afterwards
        // keeps the star's world position.
        GameObject newStar = Instantiate(star, AddRandomToPosition(basket, star), basket.transform.rotation);
        newStar.transform.parent = basket.transform;
    }

    Vector3 AddRandomToPosition(GameObject basket, GameObject star)
    {
        if (star.CompareTag("BigStar"))
        {
            return basket.transform.localPosition;
        }
        return basket.transform.localPosition + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f),
                UnityEngine.Random.Range(0.1f, 0.25f), 0f);
    }

    bool ToGenerateBig(bool isPerfect)
    {
        // Example: three perfect baskets give counts 1, 2 and 3. The third produces a big star and
        // sets the count back to 0, as any non-perfect basket does.
        perfectCount = isPerfect ? (perfectCount + 1) : 0;
        if (perfectCount > 2)
        {
            scoreThreashold = scoreThreashold + UnityEngine.Random.Range(5, 9);
            perfectCount = 0;
            return true;
        }
        return false;
    }

    bool ToGenerateSmall (int score)
    {
        // The test is strictly greater than. With a threshold of 5, the star comes at score 6 and
        // the threshold moves to between 10 and 13.
        if (score > scoreThreashold)
        {
            scoreThreashold = scoreThreashold + UnityEngine.Random.Range(5, 9);
            return true;
        }
        return false;
    }
}
