/// <summary>
/// Kinds of service numbered from zero; Database and DB are separate entries.
/// </summary>
public enum ServiceType
{
    Analytics = 0,
    Audio = 1,
    Database = 2,
    UserService = 3,
    ScoreManager = 4,
    Advertising = 5,
    DB = 6,
}
