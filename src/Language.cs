/// <summary>
/// Language codes, with NONE as the zero default.
/// </summary>
public enum Language
{
    NONE = 0,
    DE = 1,
    EN = 2,
    ES = 3,
    FR = 4,
    IT = 5,
    PT_BR = 6,
    RU = 7,
    TR = 8
}
