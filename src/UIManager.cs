/*
 * Drives the menu and the in-game labels. When a game starts, it fades the left and right image
 * columns out and slides them sideways; on reset it brings them back. It shows the score, high
 * score and star count. Menu taps from InputManager are routed to the ball panel, rewarded video,
 * the no-ads purchase, the Play Games screens or the store page. Start subscribes to GameManager,
 * InputManager and ColorUtil events, so those instances must already exist. A second UIManager
 * removes itself. inAction stays true during the fade-in, and PlayerBall reads it to ignore
 * clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    const string MarketLink = "market://details?id=com.Melvavia.CircleDunk";

    GameUtils gameUtils;
    GameManager gameManager;
    InputManager inputManager;
    ColorUtil colorUtil;
    PlayManager playManager;

    [SerializeField] Text _score;
    [SerializeField] Text _highScore;
    [SerializeField] Text _highScoreText;
    [SerializeField] Text _instructions;
    [SerializeField] List<GameObject> _leftImages;
    [SerializeField] List<GameObject> _rightImages;
    [SerializeField] Text _startNumber;
    [SerializeField] GameObject panel;

    /// <summary>
    /// These lists are built once in Start from the serialized lists, and the fade coroutines
    /// iterate them.
    /// </summary>
    List<ImageHolder> _leftImagesHolder;
    List<ImageHolder> _rightImagesHolder;

    

    /// <summary>
    /// Shared menu opacity between 0 and 1. Each fade changes it by 0.05 per step, so a full fade
    /// takes about 20 steps.
    /// </summary>
    float alpha;
    /// <summary>
    /// This is the horizontal distance an image moves per fade step; the two columns move in
    /// opposite directions.
    /// </summary>
    float MovementAmplifier;
    public bool inAction;
    int instructionsCount;


    public List<GameObject> changeColor;

    public static UIManager Instance { get; private set; }

    // Use this for initialization
    void Start()
    {
        if( Instance != null)
        {
            Destroy(this);
            return;
        }
        Instance = this;
        panel.SetActive(false);
        gameUtils = GameUtils.Instance;
        inputManager = InputManager.Instance;
        colorUtil = ColorUtil.Instance;
        GameManager.Instance.gameStarted += GameStarted;
        GameManager.Instance.resetGame += ResetGame;
        GameManager.Instance.updateScore += UpdateScore;
        GameManager.Instance.noAds += NoAds;
        inputManager.manuAction += MenuItemClicked;
        colorUtil.colorChanged += ColorChanged;
        alpha = 1f;
        PapulateRenderesLists();
        MovementAmplifier = 0.012f;
        _score.text = "0";
        // High score and star count are loaded from saved state at startup.
        _highScore.text = gameUtils.gameStatesHolder.GetHighScoreString();
        _startNumber.text = gameUtils.gameStatesHolder.GetStarsString();
        // Applies the current color right away instead of waiting for colorChanged.
        ColorChanged(colorUtil.currentColor);
        // If this is the first access, it creates PlayManager, which subscribes to score updates
        // and may try to sign in.
        playManager = PlayManager.Instance;
        if (gameUtils.gameStatesHolder.GetNoAds())
        {
            NoAds();
        }
    }
    
    private void PapulateRenderesLists()
    {
        _leftImagesHolder = new List<ImageHolder>();
        _rightImagesHolder = new List<ImageHolder>();
        foreach (var _leftImage in _leftImages)
        {
            // Both GetComponent calls look on the same object, so the cached renderer is the
            // image's own CanvasRenderer.
            _leftImagesHolder.Add(new ImageHolder(_leftImage.transform, _leftImage.GetComponent<Image>().GetComponent<CanvasRenderer>(), _leftImage));
        }
        foreach (var _rightImage in _rightImages)
        {
            _rightImagesHolder.Add(new ImageHolder(_rightImage.transform, _rightImage.GetComponent<Image>().GetComponent<CanvasRenderer>(), _rightImage));
        }
    }

    public void UpdateScore(bool isPerfect, int score, string basketSide)
    {
        _score.text = score.ToString();
    }

    
    void GameStarted()
    {
        RemoveManu();
        _score.text = "0";
    }

    internal void ResetGame()
    {
        _highScore.text = gameUtils.gameStatesHolder.GetHighScoreString();
        StartCoroutine(ShowMenu());
        // The post-increment means the first reset compares 0, so the instructions are cleared
        // from the sixth reset onward.
        if (instructionsCount++ > 4)
        {
            _instructions.text = string.Empty;
        }
    }

    void RemoveManu()
    {
        StartCoroutine(HideMenu());
    }

    IEnumerator HideMenu()
    {
        // Each step lowers alpha, waits, then applies the new alpha and shifts left images left
        // and right images right. A ShowMenu run moves them back by the same amount per step.
        while (alpha > 0)
        {
            alpha = alpha - 0.05f;
            // WaitForSeconds waits at least one frame, so the fade duration depends on the frame
            // rate.
            yield return new WaitForSeconds(0.01f);
            foreach (var _leftImage in _leftImagesHolder)
            {
                UpdateAlphaAndLocation(_leftImage, alpha, -MovementAmplifier);
            }
            foreach (var _rightImage in _rightImagesHolder)
            {
                UpdateAlphaAndLocation(_rightImage, alpha, MovementAmplifier);
            }
            _highScore.canvasRenderer.SetAlpha(alpha);
            _highScoreText.canvasRenderer.SetAlpha(alpha);
            _instructions.canvasRenderer.SetAlpha(alpha);
        }
    }

    IEnumerator ShowMenu()
    {
        // The flag stays set through the whole fade-in, so PlayerBall ignores clicks until the
        // menu is fully back.
        inAction = true;
        while (alpha < 1)
        {
            alpha = alpha + 0.05f;
            yield return new WaitForSeconds(0.01f);
            foreach (var _leftImage in _leftImagesHolder)
            {
                UpdateAlphaAndLocation(_leftImage, alpha, +MovementAmplifier);
            }
            foreach (var _rightImage in _rightImagesHolder)
            {
                UpdateAlphaAndLocation(_rightImage, alpha, -MovementAmplifier);
            }
            _highScore.canvasRenderer.SetAlpha(alpha);
            _highScoreText.canvasRenderer.SetAlpha(alpha);
            _instructions.canvasRenderer.SetAlpha(alpha);
        }
        inAction = false;
    }    

    private void UpdateAlphaAndLocation(ImageHolder imageHolder, float alpha, float location)
    {
        imageHolder.canvasRenderer.SetAlpha(alpha);
        // The move uses world units on the image object's own transform.
        imageHolder.canvasRenderer.transform.position += new Vector3(location, 0f);
    }

    public void IncrementStarNumber( int value = 1)
    {
        if (_startNumber != null)
        {
            // The displayed text is the running count, so it must parse as an integer or int.Parse
            // throws.
            _startNumber.text = (int.Parse(_startNumber.text) + value).ToString();
        }
    }

    public void RefreshStarCount()
    {
        
        _startNumber.text = gameUtils.gameStatesHolder.GetStarsString();
    }

    void MenuItemClicked( GameUtils.MenuItems item)
    {
        switch (item)
        {
            case GameUtils.MenuItems.Balls:
                // While the panel is open, InputManager stops player clicks until
                // MenuItemUnclicked turns the flag back off.
                panel.SetActive(true);
                inputManager.PannelOnClick(true);
                break;
            case GameUtils.MenuItems.Movie:
                // If no AdManager exists, the tap does nothing.
                if (AdManager.Instance != null)
                {
                    AdManager.Instance.ShowReword();
                }
                break;
            case GameUtils.MenuItems.NoAd:
                // If no-ads is already recorded, only the icon is refreshed and no purchase
                // starts.
                if (!gameUtils.gameStatesHolder.GetNoAds())
                {
                    IAPManager.Instance.BuyNoAd();
                }
                else
                {
                    NoAds();
                }
                break;
            case GameUtils.MenuItems.Rank:
                playManager.ShowLeaderboards();
                break;
            case GameUtils.MenuItems.Share:
                playManager.Achievements();
                break;
            case GameUtils.MenuItems.Like:
                Application.OpenURL(MarketLink);
                break;
            default:
                break;
        }
    }

    public void MenuItemUnclicked()
    {
        panel.SetActive(false);
        inputManager.PannelOnClick(false);
    }

    void ColorChanged(Color color)
    {
        foreach (GameObject  toChange in changeColor)
        {
            toChange.ChangeUIColor(color);
        }
    }

    void NoAds()
    {
        foreach (GameObject item in _leftImages)
        {
            Image img = item.GetComponent<Image>();
            // The match is by object name; only an image named NoAd in the left column changes.
            if (img.name == "NoAd")
            {
                img.sprite = gameUtils.AdOff();
            }
        }
    }

    public void MovieLoaded( bool value)
    {
        foreach (GameObject item in _rightImages)
        {
            Image img = item.GetComponent<Image>();
            if (img.name == "Movie")
            {
                // The icon is chosen by whether a video is loaded.
                img.sprite = gameUtils.MovieIcon(value);
            }
        }
    }
}

/// <summary>
/// Caches an image's transform, CanvasRenderer and GameObject so the fades avoid a GetComponent
/// call on each step.
/// </summary>
class ImageHolder
{
    public Transform transform;
    public CanvasRenderer canvasRenderer;
    public GameObject gameObject;

    public ImageHolder(Transform transform, CanvasRenderer canvasRenderer, GameObject gameObject)
    {
        this.transform = transform;
        this.canvasRenderer = canvasRenderer;
        this.gameObject = gameObject;
    }
}
