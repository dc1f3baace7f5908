/*
 * Stores three floats that stand for either a vector or an RGB color, converting to and from
 * Vector3 and Color so level data can keep them in a plain class. The + and - operators build new
 * instances and leave their operands unchanged.
 */
using UnityEngine;

/// <summary>
/// Wrapper class for Vector3 as it's not a ISerializable element.
/// </summary>
public class CustomVector3
{
    /// <summary>
    /// X coordinate.
    /// </summary>
    public float x;

    /// <summary>
    /// Y coordinate.
    /// </summary>
    public float y;

    /// <summary>
    /// Z coordinate.
    /// </summary>
    public float z;

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomVector3"/> class.
    /// </summary>
    public CustomVector3()
    {
        // The parameterless constructor gives (1, 1, 1), not zero, which as a color is white.
        x = 1;
        y = 1;
        z = 1;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomVector3"/> class.
    /// </summary>
    /// <param name="v">Vector.</param>
    public CustomVector3(Vector3 v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomVector3"/> class.
    /// </summary>
    /// <param name="c">Color.</param>
    public CustomVector3(Color c)
    {
        // Alpha is dropped here, and ToColor rebuilds the color with Color's three-argument
        // constructor, which sets alpha to 1, so a half-transparent color comes back opaque.
        x = c.r;
        y = c.g;
        z = c.b;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomVector3"/> class.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="z">The z coordinate.</param>
    public CustomVector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    /// <summary>
    /// Converts to a Vector3.
    /// </summary>
    /// <returns>New Vector3.</returns>
    public Vector3 ToVector3()
    {
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Converts to a Color.
    /// </summary>
    /// <returns>New Color.</returns>
    public Color ToColor()
    {
        return new Color(x, y, z);
    }

    public static CustomVector3 operator +(CustomVector3 a, CustomVector3 b)
    {
        return new CustomVector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static CustomVector3 operator -(CustomVector3 a, CustomVector3 b)
    {
        return new CustomVector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    /// <summary>
    /// One and Zero are single shared, writable instances, so changing a field on either changes it
    /// for every reader; copy one before editing it.
    /// </summary>
    public static CustomVector3 One = new CustomVector3(1, 1, 1);
    public static CustomVector3 Zero = new CustomVector3(0, 0, 0);
}
