/*
 * Moves the ball around the world origin. Each physics step advances the angle dt and places the
 * ball at radius times the unit vector for that angle, adjusted by a gravity offset that is
 * subtracted and, while the button is held, a power offset that is added. Both offsets point a
 * fixed angle ahead of the ball, and ReCalculateRadius stores the resulting distance as the new
 * radius. InputManager events start the game and toggle pressing. GameManager events reset the
 * state and swap the sprite and trail. A collision ends the game, and a basket trigger adds one
 * point after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerBall : MonoBehaviour
{
    private Transform _playerTransform;

    /// <summary>
    /// This angle is fed to Sin and Cos. It keeps growing, and ResetGame does not clear it.
    /// </summary>
    float dt = 0;

    public float radius;
    float speed;
    bool pressing;
    Vector2 powerVector;
    Vector2 gravityVector;

    /// <summary>
    /// Both values are divisors, so smaller values give larger offsets. Each shrinks per step down
    /// to a floor and is restored on release or reset.
    /// </summary>
    float powerUpModulate = 2.5f;
    float gravityUpModulate = 6f;

    GameUtils gameUtils;
    InputManager inputManager;
    int score;
    GameManager gameManager;

    // Use this for initialization
    void Start()
    {
        _playerTransform = gameObject.transform;
        speed = 4.0f;
        radius = 1.8f;
        gameUtils = GameUtils.Instance;
        gameManager = GameManager.Instance;
        inputManager = InputManager.Instance;
        powerVector = Vector2.zero;
        gravityVector = Vector2.zero;
        gameManager.resetGame += ResetGame;
        gameManager.ballChanged += BallChanged;
        gameManager.trailChanged += TrailChanged;
        inputManager.playerClicked += OnPlayerClicked;
        inputManager.playerUnclicked += OnPlayerUnclicked;
        gameUtils.GameOn = false;
        score = 0;

        // Applies the saved ball and trail right away instead of waiting for a change event.
        BallChanged(gameUtils.gameStatesHolder.GetBall());
        TrailChanged(gameUtils.gameStatesHolder.GetTrail());
    }

    void TrailChanged( GameUtils.BallTrail type)
    {
        gameObject.GetComponentInChildren<ParticleSystemRenderer>().material = gameUtils.GetTrail(type);
    }

    void BallChanged( GameUtils.BallType type)
    {
        gameObject.GetComponentInChildren<SpriteRenderer>().sprite = gameUtils.GetBall(type);
    }

    void OnPlayerClicked()
    {
        // Clicks are ignored while UIManager's menu is fading in; the first accepted click starts
        // the game.
        if (!UIManager.Instance.inAction) {
            pressing = true;
            if (!gameUtils.GameOn )
            {
                gameUtils.GameOn = true;
                gameManager.GameOn();
            }
        }
    }

    void OnPlayerUnclicked()
    {
        pressing = false;
        powerVector = Vector2.zero;
        powerUpModulate = 2.5f;
        gravityUpModulate = 6f;
    }
    
    private void FixedUpdate()
    {
        // Angular speed is linear speed divided by radius, which keeps the speed along the path
        // constant. Example: speed 4 at radius 1.8 gives about 2.22 radians per second.
        var angularSpeed = 1f / radius * speed;

        dt += Time.deltaTime * angularSpeed;
        
        // The move is the difference between the target and the current position, so the transform
        // lands exactly on the target point.
        Vector2 position = SpinBall(dt) + powerVector - gravityVector;
        Vector3 amount = position * radius - (Vector2)_playerTransform.position;
        _playerTransform.position += amount;
        // Before the game starts, both offsets keep their values, which are zero after Start or
        // ResetGame, so the ball circles at a steady radius.
        if (gameUtils.GameOn)
        {
            Gravity();
            PowerUp();        
        }
        // Reading the radius back from the position lets each step's offsets build up over time.
        ReCalculateRadius();
        SpinBallImage(Time.deltaTime * angularSpeed);
    }

    
    void SpinBallImage(float dt)
    {
        // Transform.Rotate takes this angle step as degrees and turns the sprite clockwise by a
        // third of it.
        transform.Rotate(new Vector3(0,0,-dt)/3);
    }

    void ReCalculateRadius()
    {
        radius += _playerTransform.position.magnitude - radius;
    }


    Vector2 SpinBall(float dt)
    {
        // Sin gives x and Cos gives y, so angle 0 points up and a growing dt moves the ball
        // clockwise.
        return new Vector2(Mathf.Sin(dt), Mathf.Cos(dt));
    }

    

    void Gravity()
    {
        if (gravityUpModulate > 3.0f)
        {
            // Example: starting at 6 and dropping 0.015 per step, it reaches the floor near 3
            // after about 200 steps, which doubles the pull. Power goes from 2.5 to 1 in about 100
            // steps.
            gravityUpModulate = gravityUpModulate - 0.015f;
        }
        gravityVector = SpinBall(dt + 0.7853982f) * Time.deltaTime / gravityUpModulate;
    }

    void PowerUp()
    {
        if (pressing)
        {
            if (powerUpModulate > 1.0f)
            {
                powerUpModulate = powerUpModulate - 0.015f;
            }
            powerVector = SpinBall(dt + 0.7853982f) * Time.deltaTime / powerUpModulate;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (gameUtils.GameOn)
        {
            gameManager.GameOver(score);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameUtils.GameOn)
        {
            // Scoring is delayed by 0.2 seconds and skipped if the game ended in the meantime;
            // star tags are matched but do nothing here.
            if (collision.gameObject.tag == "BasketLeft" || collision.gameObject.tag == "BasketRight")
            {
                StartCoroutine(UpdateScore(LogicHelper.IsPerfectScore(collision.gameObject.transform, transform), collision.gameObject.tag));
            }
            else if (collision.gameObject.tag == "SmallStar" || collision.gameObject.tag == "BigStar")
            {
            }
        }
    }

    IEnumerator UpdateScore(bool isPerferct, string basketTag)
    {
        yield return new WaitForSeconds(0.2f);
        
        if (gameUtils.GameOn)
        {
            // The score rises only while the game is on, and the first basket reports 1.
            gameManager.UpdateScoreCall(isPerferct, ++score, basketTag);
        }
    }

    /// <summary>
    /// dt and pressing are left unchanged, so the ball continues from its current angle.
    /// </summary>
    void ResetGame()
    {
        powerUpModulate = 2.5f;
        gravityUpModulate = 6f;
        gameUtils.GameOn = false;
        speed = 3.5f;
        radius = 1.8f;
        powerVector = Vector2.zero;
        gravityVector = Vector2.zero;
        score = 0;
    }

    
}
