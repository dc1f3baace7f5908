/// <summary>
/// Sides of a contact as separate bits, so several can combine.
/// </summary>
public enum ContactDirection
{
    None = 0,
    Top = 1 << 0,
    Down = 1 << 1,
    Left = 1 << 2,
    Right = 1 << 3
}
