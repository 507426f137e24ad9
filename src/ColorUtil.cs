using System.Collections;
using UnityEngine;

public enum Colors { Blue, Purple, Red, Orange, Green }

/// <summary>
/// Moves through the Colors at a fixed interval and tells the listeners of each new colour;
/// lives on from the splash into the game scene.
/// </summary>
public class ColorUtil : MonoBehaviour
{
    private const float CHANGE_INTERVAL = 10f;
    // One colour for each value of Colors, in order.
    private static readonly Color[] colorValues =
    {
        new Color(0.16f, 0.50f, 0.73f), new Color(0.56f, 0.27f, 0.68f), new Color(0.75f, 0.22f, 0.17f),
        new Color(0.90f, 0.49f, 0.13f), new Color(0.15f, 0.68f, 0.38f)
    };

    public delegate void ColorChanged(Color color);
    public event ColorChanged colorChanged;

    public static ColorUtil Instance { get; private set; }
    public Color currentColor;
    private Colors colorEnum;

    // Start is called before the first frame update
    void Start()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }

        DontDestroyOnLoad(gameObject);
        currentColor = colorValues[(int)colorEnum];
        StartCoroutine(ChangeColors());
    }

    IEnumerator ChangeColors()
    {
        while (true)
        {
            yield return new WaitForSeconds(CHANGE_INTERVAL);

            colorEnum = (Colors)(((int)colorEnum + 1) % colorValues.Length);
            currentColor = colorValues[(int)colorEnum];
            if (colorChanged != null)
            {
                colorChanged(currentColor);
            }
        }
    }
}
