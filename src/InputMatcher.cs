/// <summary>
/// Provides one cached Entitas matcher per input component, each requiring only that one component.
/// Every getter builds its matcher on first access with Matcher.AllOf and the index from
/// InputComponentIds, attaches that table's componentNames, stores the result in the private static
/// field of the same name, and returns the stored instance on every later call. A matcher here
/// carries only an index, so these indices and the name table must stay aligned with
/// InputComponentIds. If that table were reordered without regenerating this class, a matcher would
/// select the wrong component.
/// </summary>
public class InputMatcher {

    public static Entitas.IMatcher FingerDown {
        get {
            // Null only before the first read. After that the same matcher object is returned, so
            // every caller shares one instance.
            if (_matcherFingerDown == null) {
                // The cast to the concrete Matcher gives access to componentNames, which is set on
                // that class.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    InputComponentIds.FingerDown);
                // Attaching the names lets the matcher refer to components by name rather than by
                // bare index. The whole array is shared by reference, not copied per matcher.
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherFingerDown = matcher;
            }

            return _matcherFingerDown;
        }
    }

    public static Entitas.IMatcher FingerDrag {
        get {
            if (_matcherFingerDrag == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    InputComponentIds.FingerDrag);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherFingerDrag = matcher;
            }

            return _matcherFingerDrag;
        }
    }

    public static Entitas.IMatcher FingerHeldDown {
        get {
            if (_matcherFingerHeldDown == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    InputComponentIds.FingerHeldDown);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherFingerHeldDown = matcher;
            }

            return _matcherFingerHeldDown;
        }
    }

    public static Entitas.IMatcher FingerHeldUp {
        get {
            if (_matcherFingerHeldUp == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    InputComponentIds.FingerHeldUp);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherFingerHeldUp = matcher;
            }

            return _matcherFingerHeldUp;
        }
    }

    public static Entitas.IMatcher FingerSet {
        get {
            if (_matcherFingerSet == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    InputComponentIds.FingerSet);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherFingerSet = matcher;
            }

            return _matcherFingerSet;
        }
    }

    public static Entitas.IMatcher FingerSwipe {
        get {
            if (_matcherFingerSwipe == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    InputComponentIds.FingerSwipe);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherFingerSwipe = matcher;
            }

            return _matcherFingerSwipe;
        }
    }

    public static Entitas.IMatcher FingerUp {
        get {
            if (_matcherFingerUp == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    InputComponentIds.FingerUp);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherFingerUp = matcher;
            }

            return _matcherFingerUp;
        }
    }

    public static Entitas.IMatcher InputDestroy {
        get {
            if (_matcherInputDestroy == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    InputComponentIds.InputDestroy);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherInputDestroy = matcher;
            }

            return _matcherInputDestroy;
        }
    }

    public static Entitas.IMatcher InsideGameArea {
        get {
            if (_matcherInsideGameArea == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    InputComponentIds.InsideGameArea);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherInsideGameArea = matcher;
            }

            return _matcherInsideGameArea;
        }
    }

    /// <summary>
    /// OnGUI follows the same pattern at index 9, the last slot below TotalComponents.
    /// </summary>
    public static Entitas.IMatcher OnGUI {
        get {
            if (_matcherOnGUI == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    InputComponentIds.OnGUI);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherOnGUI = matcher;
            }

            return _matcherOnGUI;
        }
    }

    /// <summary>
    /// Backing caches for the getters above. Each starts null and is filled exactly once, by its
    /// own getter.
    /// </summary>
    private static Entitas.IMatcher _matcherFingerDown;
    private static Entitas.IMatcher _matcherFingerDrag;
    private static Entitas.IMatcher _matcherFingerHeldDown;
    private static Entitas.IMatcher _matcherFingerHeldUp;
    private static Entitas.IMatcher _matcherFingerSet;
    private static Entitas.IMatcher _matcherFingerSwipe;
    private static Entitas.IMatcher _matcherFingerUp;
    private static Entitas.IMatcher _matcherInputDestroy;
    private static Entitas.IMatcher _matcherInsideGameArea;
    private static Entitas.IMatcher _matcherOnGUI;
}
