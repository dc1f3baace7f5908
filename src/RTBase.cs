/*
 * Base behaviour of UI items laid out by RectTransform (the sign-in day items); it adds nothing of its
 * own that they use.
 */
using UnityEngine;

public class RTBase : MonoBehaviour
{
}
