/*
 * Subclasses Lean Touch's LeanTouch without adding or overriding any members.
 */
namespace BrataRen.Bounzy
{
    using UnityEngine;
    public class BouncyWarriorLeanTouch : Lean.LeanTouch
    {
    }
}
