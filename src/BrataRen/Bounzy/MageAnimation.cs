/*
 * Trigger names for the mage's idle, attack and popup animations.
 */
namespace BrataRen.Bounzy
{
    public static class MageAnimation
    {
        public const string Idle    = "idle";
        public const string Attack  = "attack";
        public const string Popup  = "popup";
    }
}
