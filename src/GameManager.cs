/*
 * Acts as a shared hub: a singleton set in Start that other components call into. It relays those
 * calls as events to subscribers such as AdManager, the rings and the shop. It also adds star
 * gains to the saved state and to UIManager's counter.
 */
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }
    public GameUtils gameUtils;

    /// <summary>
    /// Every event below is raised directly by the method of matching purpose.
    /// </summary>
    private DataStorageManager storageManager;
    
    //delegats and events
    public delegate void ResetGame();
    public delegate void GameStarted();
    public delegate void UpdateScore(bool isPerfect, int score, string baskedSide);
    public delegate void BallChanged(GameUtils.BallType type);
    public delegate void TrailChanged(GameUtils.BallTrail type);
    public delegate void NoAds();
    public delegate void BuyWasMade();
    public event ResetGame resetGame;
    public event GameStarted gameStarted;
    public event UpdateScore updateScore;
    public event BallChanged ballChanged;
    public event TrailChanged trailChanged;
    public event NoAds noAds;
    public event BuyWasMade buyWasMade;


    // Start is called before the first frame update
    void Start()
    {
        if (Instance != null) 
        {
            Destroy(this);
            return;
        }
        else
        {
            Instance = this;
        }

        gameUtils = GameUtils.Instance;
        storageManager = DataStorageManager.Instance;
    }

    /// <summary>
    /// The threshold is restored and the high score saved before resetGame fires its listeners,
    /// which include AdManager's interstitial count and the rings' return to their start positions.
    /// </summary>
    public void GameOver(int score)
    {
        gameUtils.RestoreMovmentThreasholdToDefault();
        gameUtils.gameStatesHolder.SetHighScore(score);
        resetGame();
    }

    public void GameOn()
    {
        gameStarted();
    }

    /// <summary>
    /// Relays each score to the rings, which use the basket name to decide whether to move.
    /// </summary>
    public void UpdateScoreCall(bool isPerfect, int score, string baskedSide)
    {
        updateScore(isPerfect, score, baskedSide);
    }

    /// <summary>
    /// Adds one star to the saved count and the same one to the UI counter.
    /// </summary>
    public void IncrementStar()
    {
        gameUtils.gameStatesHolder.IncrementStars(1);

        UIManager.Instance.IncrementStarNumber(1);
    }

    public void RewordUser(int amount)
    {
        gameUtils.gameStatesHolder.IncrementStars(amount);

        UIManager.Instance.IncrementStarNumber(amount);
    }

    public void ChangeBall(GameUtils.BallType type)
    {
        ballChanged(type);
    }

    public void ChangeTrail(GameUtils.BallTrail trailType)
    {
        trailChanged(trailType);
    }

    /// <summary>
    /// AdManager listens here and tears down its banner and interstitial.
    /// </summary>
    public void AdsRemoved()
    {
        noAds();
    }
}
