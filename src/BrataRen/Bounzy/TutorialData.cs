using System.Collections;
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
  /// <summary>
  /// All the tutorial data.
  /// </summary>
  public class TutorialData
  {
    /// <summary>
    /// Identifier
    /// </summary>
    public string id;

    /// <summary>
    /// Tutorial Type
    /// </summary>
    public string type;

    /// <summary>
    /// Tutorial Step
    /// </summary>
    public int step;

    /// <summary>
    /// Condition that trigger the tutorial to start
    /// </summary>
    public string[] conditions;

    /// <summary>
    /// Highlight to show or not
    /// </summary>
    public bool showHighlight;

    /// <summary>
    /// Highlight rects
    /// </summary>
    public Rect[] highlightRects;

    /// <summary>
    /// Is the popup aligned to right
    /// </summary>
    public bool isAlignedToRight;

    /// <summary>
    /// Is the popup aligned to left
    /// </summary>
    public bool isAlignedToLeft;

    /// <summary>
    /// Tutorial text
    /// </summary>
    public string text;

    /// <summary>
    /// Tutorial button text
    /// </summary>
    public string buttonText;

    /// <summary>
    /// Button position
    /// </summary>
    public Rect buttonRect;

    /// <summary>
    /// Popup position
    /// </summary>
    public Vector2 popupPosition;

    /// <summary>
    /// Animation to show
    /// </summary>
    public string animation;

    /// <summary>
    /// Show or not
    /// </summary>
    public bool showAnimation;

    /// <summary>
    /// Animation position
    /// </summary>
    public Vector2 animationPosition;

    /// <summary>
    /// Shows an arrow
    /// </summary>
    public bool hasArrow;

    /// <summary>
    /// Arrow rotation z
    /// </summary>
    public float arrowRotation;

    /// <summary>
    /// Arrow position
    /// </summary>
    public Vector2 arrowPosition;

    /// <summary>
    /// Condition to dismiss the tutorial
    /// </summary>
    public string dismissWhen;

    /// <summary>
    /// Condition to consider tutorial as complete
    /// </summary>
    public string completeWhen;

    /// <summary>
    /// Tutorial Flow completion flag(but only if this tutorial requires to be shown only once)
    /// </summary>
    public bool isCompleted;

    /// <summary>
    /// UI to hide before showing the tutorial
    /// </summary>
    public string[] hideUI;

    /// <summary>
    /// Pause the gameplay?
    /// </summary>
    public bool pauseGame;

    /// <summary>
    /// Runtime coroutine loop of the tutorial
    /// </summary>
    [JsonIgnore]
    public IEnumerator loop;
  }
}
