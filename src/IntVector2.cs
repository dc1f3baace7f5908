/*
 * An integer x, y pair; a Vector2 converts to it by truncating each coordinate.
 */
using UnityEngine;

public struct IntVector2
{
    public int x;
    public int y;

    public IntVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public static explicit operator IntVector2(Vector2 v)
    {
        return new IntVector2((int)v.x, (int)v.y);
    }
}
