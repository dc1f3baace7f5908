/// <summary>
/// Supplies a lazily built, cached Entitas matcher that requires only the HeroInfo component and is
/// labelled with UiComponentIds names.
/// </summary>
public class UiMatcher {

    public static Entitas.IMatcher HeroInfo {
        get {
            if (_matcherHeroInfo == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    UiComponentIds.HeroInfo);
                matcher.componentNames = UiComponentIds.componentNames;
                _matcherHeroInfo = matcher;
            }

            return _matcherHeroInfo;
        }
    }

    private static Entitas.IMatcher _matcherHeroInfo;
}
