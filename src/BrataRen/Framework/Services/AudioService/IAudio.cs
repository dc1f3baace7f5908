/*
 * Plays sound effects with volume, pitch and looping options, and keeps a mute state that
 * ToggleAudio flips.
 */
namespace BrataRen.Framework.Services.AudioService
{
    public interface IAudio : IProvider
    {
        void PlayEffect(string effect, float volume = 1, float pitch = 1f, bool isLoop = false);
        bool IsMuted();
        void ToggleAudio();
    }
}
