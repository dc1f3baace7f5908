/// <summary>
/// Integer product type codes, with a diamond pack as 1.
/// </summary>
public static class ProductType
{
    public const int DiamondPack = 1;
}
