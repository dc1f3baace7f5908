/*
 * Power-up numbers as PowerUpFactory indexes them; the first power-up is 0.
 */
public static class PowerUpId
{
    public const int FAIRY = 0;
}
