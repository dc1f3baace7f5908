/// <summary>
/// Fixed lookup tables for the Input pool. Each constant is a component's index, and the two arrays
/// below hold that component's name and type at the same position.
/// </summary>
public static class InputComponentIds {

    public const int FingerDown = 0;
    public const int FingerDrag = 1;
    public const int FingerHeldDown = 2;
    public const int FingerHeldUp = 3;
    public const int FingerSet = 4;
    public const int FingerSwipe = 5;
    public const int FingerUp = 6;
    public const int InputDestroy = 7;
    public const int InsideGameArea = 8;
    public const int OnGUI = 9;

    /// <summary>
    /// Equals the number of indices above (0 through 9) and must match the length of both arrays.
    /// </summary>
    public const int TotalComponents = 10;

    /// <summary>
    /// Position i holds the name for index i; for example, entry 5 is "FingerSwipe". The input
    /// matchers attach this array.
    /// </summary>
    public static readonly string[] componentNames = {
        "FingerDown",
        "FingerDrag",
        "FingerHeldDown",
        "FingerHeldUp",
        "FingerSet",
        "FingerSwipe",
        "FingerUp",
        "InputDestroy",
        "InsideGameArea",
        "OnGUI"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(BrataRen.Bounzy.FingerDownComponent),
        typeof(BrataRen.Bounzy.FingerDragComponent),
        typeof(BrataRen.Bounzy.FingerHeldDownComponent),
        typeof(BrataRen.Bounzy.FingerHeldUpComponent),
        typeof(BrataRen.Bounzy.FingerSetComponent),
        typeof(BrataRen.Bounzy.FingerSwipeComponent),
        typeof(BrataRen.Bounzy.FingerUpComponent),
        typeof(BrataRen.Bounzy.InputDestroyComponent),
        typeof(BrataRen.Bounzy.InsideGameAreaComponent),
        typeof(BrataRen.Bounzy.OnGUIComponent)
    };
}
