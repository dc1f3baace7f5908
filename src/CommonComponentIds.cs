/*
 * Index table for the two Common pool components. Each constant is a position in the parallel
 * componentNames and componentTypes arrays, and TotalComponents is their length.
 */
using System;

public static class CommonComponentIds {

    public const int MageAnimation = 0;
    public const int MagePosition = 1;
    public const int TotalComponents = 2;

    public static readonly string[] componentNames = {
        "MageAnimation",
        "MagePosition"
    };

    public static readonly Type[] componentTypes = {
        typeof(BrataRen.Bounzy.MageAnimationComponent),
        typeof(BrataRen.Bounzy.MagePositionComponent)
    };
}
