/*
 * Holds one shared, writable fade colour, which is black until code assigns another.
 */
using UnityEngine;

public static class UIAnimationParameters
{
    public static Color fadeColor = Color.black;
}
