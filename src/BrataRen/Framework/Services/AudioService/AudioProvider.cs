/*
 * Plays sound effects from a fixed pool of audio sources and music from one dedicated source, with
 * clips taken from an AudioData asset loaded from Resources. Start must run before any play, pause
 * or toggle call, because it creates the player objects and the pool and loads the data. It also
 * reads the saved sfx and music switches and subscribes to changes on those keys. The toggle
 * methods save the flipped flag, and the registered handlers stop or restart playback. Looping
 * effects are remembered by name so they can be stopped, paused and resumed.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace BrataRen.Framework.Services.AudioService
{
  public class AudioProvider : IMusicAudio
  {
    private GameObject audioPlayer;
    private GameObject musicPlayer;
    private List<AudioSource> audioSources;
    private AudioSource musicSource;
    private AudioData audioData;
    private const string SFX_ENABLED = "sfx_enabled";
    private const string MUSIC_ENABLED = "music_enabled";
    private Music currentMusic;
    private bool _isSfxOn = true;
    private bool _isMusicOn = true;
    private Dictionary<String, AudioSource> loopingSounds = new Dictionary<String, AudioSource>();

    public void Awake()
    {
    }

    public void Start()
    {
      // Only selects the menu track; nothing plays until PlayMusic is called.
      SetMusic(Music.Menu);
      _isSfxOn = GameServices.GetDB().GetBool(SFX_ENABLED, true);
      _isMusicOn = GameServices.GetDB().GetBool(MUSIC_ENABLED, true);

      GameServices.GetDB().AddListener<object>(SFX_ENABLED, OnSfxSettingsChanged);
      GameServices.GetDB().AddListener<object>(MUSIC_ENABLED, OnMusicSettingsChanged);

      audioPlayer = new GameObject("AudioPlayer");
      musicPlayer = new GameObject("MusicPlayer");
      audioSources = new List<AudioSource>();
      // The pool is built once with 15 sources, which caps how many effects can sound at the same
      // time.
      for (int i = 0; i < 15; i++)
      {
        audioSources.Add(audioPlayer.AddComponent<AudioSource>());
      }
      musicSource = musicPlayer.AddComponent<AudioSource>();
      audioData = Resources.Load<AudioData>("AudioData");
    }

    public void PlayEffect(String effect, float volume = 1, float pitch = 1, bool isLooping = false)
    {
      if (_isSfxOn)
      {
        AudioClip clip = audioData.GetEffectClip(effect);
        if(clip != null)
        { 
          // When every source is busy the effect is dropped without playing.
          AudioSource source = GiveSource();    
          if (source == null)
          {
            return;
          }
          foreach (var key in new List<String>(loopingSounds.Keys))
          {
            if (loopingSounds[key] == source)
            {
              loopingSounds.Remove(key);
            }
          }
                
          source.volume = volume;
          source.loop = isLooping;
          source.pitch = pitch;
          source.clip = clip;
          source.Play();
          // A later loop under the same name replaces the earlier entry, so StopEffect, pause and
          // unpause reach only the most recent source for that name.
          if (isLooping)
          {
            if(loopingSounds.ContainsKey(effect))
            {
              loopingSounds[effect] = source;
            }
            else
            {
              loopingSounds.Add(effect, source);
            }
          }
        }
      }
    }

    public void StopEffect(String effect)
    {
      // Names that were never played as loops are ignored.
      if(loopingSounds.ContainsKey(effect))
      {
        loopingSounds[effect].Stop();
        loopingSounds[effect].loop = false;
      }
    }

    public void PauseLoopingSounds()
    {
      foreach (var loopSound in loopingSounds)
      {
        loopSound.Value.Pause();
      }
    }

    public void UnpauseLoopingSounds()
    {
      foreach (var loopSound in loopingSounds)
      {
        loopSound.Value.UnPause();
      }
    }

    public void SetMusic(Music music)
    {
      currentMusic = music;
    }

    public void PlayMusic(float volume = 1, float pitch = 1)
    {
      if (_isMusicOn)
      {
        // Plays whichever track SetMusic last chose, so SetMusic must come first to change tracks;
        // music always loops.
        AudioClip clip = audioData.GetMusic(currentMusic);
        if (clip != null)
        {
          musicSource.volume = volume;
          musicSource.loop = true;
          musicSource.pitch = pitch;
          musicSource.clip = clip;
          musicSource.Play();
        }
      }
    }

    public bool IsMuted()
    {
      return !_isSfxOn;
    }

    public bool IsMusicMuted()
    {
      return !_isMusicOn;
    }

    public void ToggleAudio()
    {
      _isSfxOn = !_isSfxOn;
      GameServices.GetDB().SetBool(SFX_ENABLED, _isSfxOn);
    }

    public void ToggleMusic()
    {
      _isMusicOn = !_isMusicOn;
      GameServices.GetDB().SetBool(MUSIC_ENABLED, _isMusicOn);
    }

    public void PauseMusic()
    {
      musicSource.Pause();
    }

    /// <summary>
    /// Unpausing is skipped while music is off, so music stopped by the setting stays silent.
    /// </summary>
    public void UnpauseMusic()
    {
      if (_isMusicOn)
      {
        musicSource.UnPause();
      }
    }

    /// <summary>
    /// Returns the first idle source it finds, or null when all the checked sources are playing;
    /// this method never grows the pool.
    /// </summary>
    private AudioSource GiveSource()
    {
      for (int i = 0; i < audioSources.Count; i++)
      {
        if (!audioSources[i].isPlaying)
        {
          return audioSources[i];
        }
      }
      // Audio source rebuilding is disabled. If we are playing that many sounds, we should have probably built the pool bigger
      return null;
    }

    private AudioSource CreateNewSource()
    {
      AudioSource newSource = audioPlayer.AddComponent<AudioSource>();
      audioSources.Add(newSource);
      return newSource;
    }

    private void OnSfxSettingsChanged(object setting, object currentValue)
    {
      // The value must be a bool, or the cast throws InvalidCastException.
      _isSfxOn = (bool)currentValue;
      // Start playing or stop looping sounds
      for (int i = 0; i < audioSources.Count; i++)
      {
        // Sources marked as looping restart their clip from the beginning when effects are turned
        // on, and stop when they are turned off.
        if (audioSources[i].loop)
        {
          if (_isSfxOn)
          {
            audioSources[i].Play();
          }
          else
          {
            audioSources[i].Stop();
          }
        }
      }
    }

    private void OnMusicSettingsChanged(object setting, object currentValue)
    {
      _isMusicOn = (bool)currentValue;
      // Turning music on restarts the current track at volume 1 and pitch 1.
      if (_isMusicOn)
      {
        PlayMusic();
      }
      else
      {
        musicSource.Stop();
      }
    }

    public void Destroy()
    {
      audioSources.Clear();
      GameServices.GetDB().RemoveListener<object>(SFX_ENABLED, OnSfxSettingsChanged);
      GameServices.GetDB().RemoveListener<object>(MUSIC_ENABLED, OnMusicSettingsChanged);
      MonoBehaviour.Destroy(audioPlayer);
      MonoBehaviour.Destroy(musicPlayer);
    }
  }
}
