using UnityEngine;
using System;

/// <summary>
/// Piece data.
/// </summary>
public class WallObjectData
{
    /// <summary>
    /// Piece type.
    /// </summary>
    public int wallObjectId;

    /// <summary>
    /// Position.
    /// </summary>
    public CustomVector3 position;

    /// <summary>
    /// Scale.
    /// </summary>
    public CustomVector3 scale;

    /// <summary>
    /// Rotation.
    /// </summary>
    public CustomVector3 eulerAngles;

    /// <summary>
    /// Color for wall objects.
    /// </summary>
    public CustomVector3 color;

    /// <summary>
    /// Speed.
    /// </summary>
    public float speed;

    /// <summary>
    /// Range.
    /// </summary>
    public float range;
}
