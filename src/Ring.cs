/*
 * Plays a one-second perfect animation on a child object when something enters the ring's trigger
 * during play and LogicHelper judges the entry a perfect score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ring : MonoBehaviour
{
    private GameUtils gameUtils;
    private GameObject perfectAnimation;
    private Animator perfectAnimator;

    // Start is called before the first frame update
    void Start()
    {
        gameUtils = GameUtils.Instance;
        InitPerfectAnimation();
    }

    private void InitPerfectAnimation()
    {
        // Created once at Start, parented to the ring and kept hidden until it is needed.
        perfectAnimation = Instantiate(gameUtils.GetAnimatedObject(GameUtils.AnimatedObjects.PerfectRing), this.transform.position, this.transform.rotation);
        perfectAnimation.transform.parent = this.transform;
        perfectAnimation.SetActive(false);
        perfectAnimator = perfectAnimation.GetComponent<Animator>();
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(gameUtils.GameOn && LogicHelper.IsPerfectScore(this.transform, collision.transform))
        {
            StartCoroutine(AnimatePerfect());
        }
    }

    IEnumerator AnimatePerfect()
    {
        perfectAnimation.SetActive(true);
        perfectAnimator.SetBool("TurnOn", true);
        yield return new WaitForSeconds(1f);
        // After one second, both the active state and the TurnOn flag are cleared, ready for the
        // next perfect.
        perfectAnimation.SetActive(false);
        perfectAnimator.SetBool("TurnOn", false);
    }
}
