/*
 * The game-wide events sent over EventDispatcher: combo changes, the start of an attack, the
 * daily sign-in, stamina (tili) and its refill timer, the aim angle and the sale offer.
 */
namespace yunCore
{
    public enum EventName
    {
        EV_AddCombo,
        EV_RecoverCombo,
        EV_attackStart,
        EV_SignSuccess,
        EV_TiliChange,
        EV_TiliTimeChange,
        EV_angleChange,
        EV_buySaleChanged
    }
}
