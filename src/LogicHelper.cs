/*
 * Shared helpers: a perfect-shot test that compares only x positions, random and by-name enum
 * lookups, and an extension that recolours a GameObject's Graphic.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class LogicHelper
{
    // How far beside the ring's centre a pass still counts as perfect.
    private const float PERFECT_TOLERANCE = 0.1f;

    public static bool IsPerfectScore(Transform basket, Transform ball)
    {
        return Mathf.Abs(basket.position.x - ball.position.x) < PERFECT_TOLERANCE;
    }

    public static T RandomEnumValue<T>()
    {
        var values = Enum.GetValues(typeof(T));
        // The integer Range excludes its upper bound, so each index from 0 to Length - 1 can be
        // drawn.
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }

    public static T GetEnumByString<T>(string name)
    {
        return (T)Enum.Parse(typeof(T), name);
    }

    public static void ChangeUIColor(this GameObject gameObject, Color color)
    {
        gameObject.GetComponent<Graphic>().color = color;
    }
}
