/*
 * Damage kinds passed as Damage.type: 0 for an enemy's ranged hit, above 0 for hero damage that also
 * hurts enemies in their unhit state.
 */
public static class DamageType
{
    public const int Ranged = 0;
    public const int BOLT = 1;
}
