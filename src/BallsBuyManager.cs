/*
 * Drives the shop screen where balls and trails are bought and chosen with stars. Start fills two
 * dictionaries that map each enum value to the shop object whose GameObject name matches it. It
 * then strips the buy buttons from items the saved state already owns and moves each selector over
 * the saved choice. The buy and select handlers are wired to UI buttons that pass their item
 * object. They check ownership or make the purchase through the game state holder, then update the
 * item's sprite, the star text, the saved choice and GameManager's events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallsBuyManager : MonoBehaviour
{
    public GameObject playerDummy;

    public List<GameObject> trails;

    public List<GameObject> bolls;
    
    public GameObject ballSelector;

    public GameObject trailSelector;

    private GameUtils gameUtils;
    private GameManager gameManager;
    public Text buyStartsText;


    /// <summary>
    /// Filled in Start. Objects whose names are not enum values are left out, and two objects with
    /// the same name would make Add throw.
    /// </summary>
    private Dictionary<GameUtils.BallType, GameObject> ballsDictionary;
    private Dictionary<GameUtils.BallTrail, GameObject> trailsDictionary;

    // Start is called before the first frame update
    void Start()
    {
        gameUtils = GameUtils.Instance;
        gameManager = GameManager.Instance;

        StartCoroutine(InitBalls());
        StartCoroutine(InitTrails());

        SetStarsText();
    }

    private void SetStarsText()
    {
        buyStartsText.text = gameUtils.gameStatesHolder.GetStarsString();
        UIManager.Instance.RefreshStarCount();
    }

    /// <summary>
    /// Nothing yields before the end, so all of this runs inside the StartCoroutine call in Start.
    /// </summary>
    IEnumerator InitTrails()
    {
        trailsDictionary = new Dictionary<GameUtils.BallTrail, GameObject>();

        foreach (var trail in trails)
        {
            if (System.Enum.IsDefined(typeof( GameUtils.BallTrail), trail.name))
            {
                var ballTrail = LogicHelper.GetEnumByString<GameUtils.BallTrail>(trail.name);
                trailsDictionary.Add(ballTrail, trail);

                if (gameUtils.gameStatesHolder.IsTrailExsit(ballTrail))
                {
                    DestroyBuyObject(trail);
                    UnveildTrail(trail, ballTrail);
                }
            }
        }

        // The saved trail must have a matching named object in the list, or this lookup throws.
        trailSelector.transform.position = trailsDictionary[gameUtils.gameStatesHolder.GetTrail()].transform.position;

        yield return null;
    }


    /// <summary>
    /// Same steps as for trails: it runs to completion within Start, and the saved ball must have a
    /// matching named object.
    /// </summary>
    IEnumerator InitBalls()
    {
        ballsDictionary = new Dictionary<GameUtils.BallType, GameObject>();

        foreach (var boll in bolls)
        {
            if(System.Enum.IsDefined(typeof(GameUtils.BallType), boll.name))
            {
                var ballType = LogicHelper.GetEnumByString<GameUtils.BallType>(boll.name);
                ballsDictionary.Add(ballType, boll);

                if(gameUtils.gameStatesHolder.IsBallExsit(ballType))
                {
                    DestroyBuyObject(boll);
                    UnveildBall(boll, ballType);
                }
            }
        }

        ballSelector.transform.position = ballsDictionary[gameUtils.gameStatesHolder.GetBall()].transform.position;

        yield return null;
    }

    /// <summary>
    /// Removes only the child buttons tagged Buy, so an owned item's other buttons stay usable for
    /// selecting it.
    /// </summary>
    private void DestroyBuyObject(GameObject ballObject)
    {
        foreach (var button in ballObject.GetComponentsInChildren<Button>())
        {
            if(button.gameObject.tag == "Buy")
            {
                Destroy(button.gameObject);
            }
        }
    }

    public void BuyButton(GameObject gObject)
    {
        var ballType = LogicHelper.GetEnumByString<GameUtils.BallType>(gObject.name);
        // BallBuy decides whether the purchase goes through. Only when it returns true is the item
        // shown as owned and the achievement reported, with an id built from the upper-cased enum
        // name.
        if(gameUtils.gameStatesHolder.BallBuy(ballType))
        {
            UnveildBall(ballsDictionary[ballType], ballType);
            PlayManager.Instance.BallUnlocked("ACHIEVEMENT_" + ballType.ToString().ToUpper() + "_BALL_ID_PLACEHOLDER");
        }
    }

    public void BallSelectedButton(GameObject gObject)
    {
        var ballType = LogicHelper.GetEnumByString<GameUtils.BallType>(gObject.name);
        // A click on an item that isn't owned is ignored.
        if (gameUtils.gameStatesHolder.IsBallExsit(ballType))
        {
            ballSelector.transform.position = gObject.transform.position;
            gameUtils.gameStatesHolder.SetBall(ballType);
            // The choice is saved before GameManager raises ballChanged to its listeners.
            gameManager.ChangeBall(ballType);
        }
    }

    public void TrailBuy(GameObject gObject)
    {
        var trailType = LogicHelper.GetEnumByString<GameUtils.BallTrail>(gObject.name);
        // Same flow as buying a ball: nothing changes unless TrailBuy returns true.
        if(gameUtils.gameStatesHolder.TrailBuy(trailType))
        {
            UnveildTrail(trailsDictionary[trailType], trailType);
            PlayManager.Instance.TrailUnlocked("ACHIEVEMENT_" + trailType.ToString().ToUpper() + "_TRAIL_ID_PLACEHOLDER");
        }
    }

    public void TrailSelectedButton(GameObject gObject)
    {
        var trailType = LogicHelper.GetEnumByString<GameUtils.BallTrail>(gObject.name);
        if(gameUtils.gameStatesHolder.IsTrailExsit(trailType))
        {
            trailSelector.transform.position = gObject.transform.position;
            gameUtils.gameStatesHolder.SetTrail(trailType);
            gameManager.ChangeTrail(trailType);
        }
    }

    private void UnveildBall(GameObject ballObject ,GameUtils.BallType ballType)
    {
        ballObject.GetComponent<Image>().sprite = gameUtils.GetMenuBall(ballType);
        DestroyBuyObject(ballObject);
        // Refreshes the star text here because a purchase changes the star count.
        SetStarsText();
    }

    private void UnveildTrail(GameObject trailObject, GameUtils.BallTrail trailType)
    {
        trailObject.GetComponent<Image>().sprite = gameUtils.GetManuTrail(trailType);
        DestroyBuyObject(trailObject);
        SetStarsText();
    }
}

public class BallTrailWrapper
{
    public GameObject Object;
    public GameObject image;
    public GameObject BuyButton;
}
