/*
 * Keeps a single live instance that, on Start, loads the saved GameStatesHolder through
 * DataStorageManager or begins a fresh one. It holds the GameOn flag and the score threshold for
 * moving rings. It fetches art and prefabs by building Resources paths from enum names, so each
 * asset's path must match its enum value's name.
 */
using UnityEngine;

/// <summary>
/// Single holder of the saved state, the ring movement threshold and the game's art.
/// </summary>
public class GameUtils : MonoBehaviour
{
    public enum BallType { Orange, Blue, Green, Purple, Gold }
    public enum BallTrail { White, Fire, Ice, Rainbow }
    public enum MenuItems { Balls, Movie, NoAd, Rank, Share, Like }
    public enum StarSize { SMALL, BIG }
    public enum MovementSide { LEFT, RIGHT }
    public enum Baskets { BasketLeft, BasketRight }
    public enum AnimatedObjects { PerfectRing }

    // Score a game must pass before the rings start to move.
    private const int DEFAULT_MOVMENT_THREASHOLD = 10;

    public static GameUtils Instance { get; private set; }
    public bool GameOn;
    public GameStatesHolder gameStatesHolder;
    private int movmentThreashold = DEFAULT_MOVMENT_THREASHOLD;

    // Start is called before the first frame update
    void Start()
    {
        if (Instance != null)
        {
            // Only this component is removed; its GameObject and any other components on it stay.
            Destroy(this);
            return;
        }
        else
        {
            Instance = this;
        }

        // A null from the load, such as when nothing has been saved, gives a new holder with the
        // default ball and trail. DataStorageManager must have set its Instance before this Start
        // runs.
        gameStatesHolder = DataStorageManager.Instance.LoadFromFIle<GameStatesHolder>();
        if (gameStatesHolder == null)
        {
            gameStatesHolder = new GameStatesHolder();
        }
    }

    public int GetMovmentThreashold()
    {
        return movmentThreashold;
    }

    public void SetMovmentThreashold(int value)
    {
        movmentThreashold = value;
    }

    public void RestoreMovmentThreasholdToDefault()
    {
        movmentThreashold = DEFAULT_MOVMENT_THREASHOLD;
    }

    public Sprite GetBall(BallType type)
    {
        // The path is the folder plus the enum name: BallType.Gold loads "Balls/Gold".
        return Resources.Load<Sprite>("Balls/" + type);
    }

    public Sprite GetMenuBall(BallType type)
    {
        return Resources.Load<Sprite>("MenuBalls/" + type);
    }

    public Material GetTrail(BallTrail type)
    {
        return Resources.Load<Material>("Trails/" + type);
    }

    public Sprite GetManuTrail(BallTrail type)
    {
        return Resources.Load<Sprite>("MenuTrails/" + type);
    }

    public Sprite AdOff()
    {
        return Resources.Load<Sprite>("Icons/AdOff");
    }

    public Sprite MovieIcon(bool loaded)
    {
        return Resources.Load<Sprite>(loaded ? "Icons/MovieOn" : "Icons/MovieOff");
    }

    public GameObject GetStar(StarSize size)
    {
        // Any size other than SMALL gives the big star prefab.
        return Resources.Load<GameObject>(size == StarSize.SMALL ? "Perfabs/SmallStar" : "Perfabs/BigStar");
    }

    public GameObject GetAnimatedObject(AnimatedObjects animatedObject)
    {
        return Resources.Load<GameObject>("Perfabs/" + animatedObject);
    }
}
