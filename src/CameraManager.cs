/*
 * Fades the camera background to each new colour that ColorUtil announces, after taking
 * ColorUtil's current colour at Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    private ColorUtil colorUtil;
    private GameManager gameManager;
    private Colors colorEnum;
    private Camera camera;

    // Start is called before the first frame update
    void Start()
    {
        camera = GetComponent<Camera>();
        colorUtil = ColorUtil.Instance;
        gameManager = GameManager.Instance;
        colorUtil.colorChanged += ChangeColor;

        camera.backgroundColor = colorUtil.currentColor;
    }

    void ChangeColor(Color newColor)
    {
        StartCoroutine(LarpBackroundColor(newColor));
    }

    /// <summary>
    /// Adds 0.02 to dt every 0.02 seconds, so a fade takes about fifty steps, roughly one second.
    /// It blends from the colour held when the fade began.
    /// </summary>
    IEnumerator LarpBackroundColor(Color targetColor)
    {
        Color currentColor = camera.backgroundColor;

        float dt = 0;

        while (dt <= 1f)
        {
            yield return new WaitForSeconds(0.02f);
            dt += 0.02f;
            camera.backgroundColor = Color.Lerp(currentColor, targetColor, dt);
        }
    }
}
