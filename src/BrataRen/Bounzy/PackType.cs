/*
 * Pack kinds numbered from 0: unit, gold, diamond and sale.
 */
namespace BrataRen.Bounzy
{
    public enum PackType
    {
        UnitPack = 0,
        GoldPack,
        DiamondPack,
        sale
    }
}
