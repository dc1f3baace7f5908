/// <summary>
/// Supplies a lazily built, cached Entitas matcher that requires only the Gold component and is
/// labelled with MetaComponentIds names.
/// </summary>
public class MetaMatcher {

    public static Entitas.IMatcher Gold {
        get {
            if (_matcherGold == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    MetaComponentIds.Gold);
                matcher.componentNames = MetaComponentIds.componentNames;
                _matcherGold = matcher;
            }

            return _matcherGold;
        }
    }

    private static Entitas.IMatcher _matcherGold;
}
