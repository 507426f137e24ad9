/*
 * Starts a star's flight to the corner when the player touches it during play, after its
 * 0.2-second start delay.
 */
using UnityEngine;

public class StarAnimation : StarAnimationBase
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && GameUtils.Instance.GameOn && canCollide)
        {
            SetCollided();
        }
    }
}
