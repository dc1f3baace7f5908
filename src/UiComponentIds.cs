/// <summary>
/// Index, name and type tables for the Ui pool, whose single component, HeroInfo, sits at index 0.
/// </summary>
public static class UiComponentIds {

    public const int HeroInfo = 0;

    public const int TotalComponents = 1;

    public static readonly string[] componentNames = {
        "HeroInfo"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(BrataRen.Bounzy.HeroInfoComponent)
    };
}
