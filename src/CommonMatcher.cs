/// <summary>
/// Supplies lazily built, cached Entitas matchers for the MageAnimation and MagePosition
/// components, each requiring only its own index from CommonComponentIds.
/// </summary>
public class CommonMatcher {

    public static Entitas.IMatcher MageAnimation {
        get {
            // Built once on first read and kept in the static field below, so every caller shares
            // one matcher. MagePosition works the same way.
            if (_matcherMageAnimation == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    CommonComponentIds.MageAnimation);
                matcher.componentNames = CommonComponentIds.componentNames;
                _matcherMageAnimation = matcher;
            }

            return _matcherMageAnimation;
        }
    }

    public static Entitas.IMatcher MagePosition {
        get {
            if (_matcherMagePosition == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    CommonComponentIds.MagePosition);
                matcher.componentNames = CommonComponentIds.componentNames;
                _matcherMagePosition = matcher;
            }

            return _matcherMagePosition;
        }
    }

    private static Entitas.IMatcher _matcherMageAnimation;
    private static Entitas.IMatcher _matcherMagePosition;
}
