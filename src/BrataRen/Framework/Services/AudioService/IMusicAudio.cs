/*
 * Extends IAudio with background music selection, playback and a separate mute toggle. It also
 * stops single effects and pauses or resumes looping sounds and music independently of each other.
 */
namespace BrataRen.Framework.Services.AudioService
{
    public interface IMusicAudio : IAudio
    {
        void PlayMusic(float volume = 1f, float pitch = 1f);
        bool IsMusicMuted();
        void SetMusic(Music music);
        void ToggleMusic();
        void StopEffect(string effect);
        void PauseLoopingSounds();
        void UnpauseLoopingSounds();
        void PauseMusic();
        void UnpauseMusic();


    }
}
