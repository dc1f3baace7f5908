/// <summary>
/// Index, name and type tables for the Meta pool, whose only component, Gold, sits at index 0.
/// </summary>
public static class MetaComponentIds {

    public const int Gold = 0;

    public const int TotalComponents = 1;

    public static readonly string[] componentNames = {
        "Gold"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(BrataRen.Bounzy.GoldComponent)
    };
}
