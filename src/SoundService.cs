/*
 * Plays music, ambient loops and sound effects through an AudioMixer, and keeps per-group mute
 * flags in PlayerPrefs. Clips are registered by id with AddAudioClip. Each play adds a fresh
 * AudioSource component to this object and tracks it in the list for its category; the source is
 * destroyed once it ends, is stopped or has faded out. Music and ambient keep one clip at a time
 * and crossfade on change. Fade and delayed-removal coroutines are kept per source in
 * dictionaries. Muting sets a mixer parameter to -80 dB, and the sfx toggle also mutes ambient.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace Briletec {
  public class SoundService : MonoBehaviour {
    /// <summary>
    /// Prefix for PlayerPrefs keys, giving for example PP_Mixer_MusicVolume. The stored int is 1
    /// when that group is muted and 0 otherwise.
    /// </summary>
    const string PlayerPrefsPrefix = "PP_Mixer_";

    const string MasterVolume = "MasterVolume";
    const string MusicVolume = "MusicVolume";
    const string SfxVolume = "SfxVolume";
    const string AmbientVolume = "AmbientVolume";
    /// <summary>
    /// Mixer value in dB written to mute a group. IsMixerMute treats anything at or below it as
    /// muted.
    /// </summary>
    const float MuteVolume = -80;

    public AudioMixer AudioMixer;
    public AudioMixerGroup MusicMixerGroup;
    public AudioMixerGroup SfxMixerGroup;
    public AudioMixerGroup AmbientMixerGroup;

    /// <summary>
    /// Unmuted volume in dB for each exposed mixer parameter. A name not listed here yields 0 from
    /// GetDefaultMixerVolume.
    /// </summary>
    Dictionary<string,float> defaultVolumes = new Dictionary<string,float>() {
      {MusicVolume, -15f}, {SfxVolume, 0f}, {AmbientVolume, -10f}
    };

    /// <summary>
    /// Fade rates for music and ambient, in volume units per second. At 2, a fade from 0 to 0.9
    /// takes about 0.45 s.
    /// </summary>
    float musicFade = 2;
    float ambientFade = 2;

    /// <summary>
    /// Resets music, sfx and ambient to their default volumes, then mutes each one whose
    /// PlayerPrefs flag is 1. Ambient follows the sfx flag, not a flag of its own.
    /// </summary>
    public void LoadMixerSettings() {
      SetMixerVolume(MusicVolume, GetDefaultMixerVolume(MusicVolume));
      SetMixerVolume(SfxVolume, GetDefaultMixerVolume(SfxVolume));
      SetMixerVolume(AmbientVolume, GetDefaultMixerVolume(AmbientVolume));

      var muteMusic = PlayerPrefs.GetInt(PlayerPrefsPrefix + MusicVolume, 0) == 1;
      SetMixerMute(MusicVolume, muteMusic);

      var muteSfx = PlayerPrefs.GetInt(PlayerPrefsPrefix + SfxVolume, 0) == 1;
      SetMixerMute(SfxVolume, muteSfx);
      SetMixerMute(AmbientVolume, muteSfx);
    }

    public bool IsMusicMute {
      get {
        return IsMixerMute(MusicVolume);
      }
    }

    public bool IsSfxMute {
      get {
        return IsMixerMute(SfxVolume);
      }
    }

    public void ToggleMuteMusic() {
      ToggleMixerMute(MusicVolume);
    }

    public void ToggleMuteSfx() {
      ToggleMixerMute(SfxVolume);
      // Ambient is toggled together with sfx, so the two share one mute switch. Each is flipped
      // from its own current mixer state.
      ToggleMixerMute(AmbientVolume);
    }

    void ToggleMixerMute(string mixer) {
      if (IsMixerMute(mixer)) {
        UnmuteMixer(mixer);
      } else {
        MuteMixer(mixer);
      }
    }

    void SetMixerMute(string mixer, bool mute) {
      // When the mixer already matches the wanted state, neither the volume nor the PlayerPrefs
      // flag is rewritten.
      if (IsMixerMute(mixer) == mute) {
        return;
      }

      if (mute) {
        MuteMixer(mixer);
      } else {
        UnmuteMixer(mixer);
      }
    }

    void MuteMixer(string mixer) {
      SetMixerVolume(mixer, MuteVolume);
      PlayerPrefs.SetInt(PlayerPrefsPrefix + mixer, 1);
    }

    void UnmuteMixer(string mixer) {
      // Unmuting restores the default from defaultVolumes, not whatever volume the group had
      // before it was muted.
      SetMixerVolume(mixer, GetDefaultMixerVolume(mixer));
      PlayerPrefs.SetInt(PlayerPrefsPrefix + mixer, 0);
    }


    void SetMixerVolume(string mixer, float volume) {
      AudioMixer.SetFloat(mixer, volume);
    }

    float GetDefaultMixerVolume(string mixer) {
      float value;
      defaultVolumes.TryGetValue(mixer, out value);
      return value;
    }

    public bool IsMixerMute(string mixer) {
      float value;
      // A parameter the mixer cannot read is reported as muted.
      if (!AudioMixer.GetFloat(mixer, out value)) {
        return true;
      }
      return value <= MuteVolume;
    }

    public void AddAudioClip(string soundId, AudioClip audioClip) {
      audioClips[soundId] = audioClip;
    }

    public AudioClip GetAudioClip(string soundId) {
      // Only a null or empty id logs a warning. An id with no registered clip returns null
      // silently.
      if (string.IsNullOrEmpty(soundId)) {
        Debug.LogWarning("soundId: " + soundId + " not found");
        return null;
      }
      AudioClip audioClip;
      audioClips.TryGetValue(soundId, out audioClip);
      return audioClip;
    }

    /// <summary>
    /// Each call adds a new AudioSource component to this GameObject, and ReturnAudioSourceToPool
    /// destroys it again rather than reusing it.
    /// </summary>
    AudioSource GetAudioSourceFromPool() {
      return gameObject.AddComponent<AudioSource>();
    }

    void ReturnAudioSourceToPool(AudioSource audioSource) {
      Destroy(audioSource);
    }

    void StartReturnCoroutine(AudioSource audioSource, float delay) {
      if (audioSource == null) {
        return;
      }
      // Waits for the clip length plus the start delay, and 0.2 s more inside
      // RemoveReturnAudioSource, before destroying the source. For example, a 1.5 s clip with a
      // 0.5 s delay is removed after 2.2 s.
      returnToPoolCoroutineList.Add(audioSource, StartCoroutine(RemoveReturnAudioSource(audioSource, audioSource.clip.length + delay)));
    }

    void StopCoroutineFromList(AudioSource audioSource, Dictionary<AudioSource, Coroutine> coroutineList) {
      if (audioSource == null) {
        return;
      }

      if (gameObject != null) {
        Coroutine coroutine;
        coroutineList.TryGetValue(audioSource, out coroutine);
        if (coroutine != null) {
          StopCoroutine(coroutine);
        }
        // Removing the entry lets callers Add a new coroutine for the same source without
        // Dictionary.Add throwing on a duplicate key.
        coroutineList.Remove(audioSource);
      }
    }



    #region AudioSourcePool

    Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();
    Dictionary<AudioSource, Coroutine> returnToPoolCoroutineList = new Dictionary<AudioSource, Coroutine>();
    Dictionary<AudioSource, Coroutine> fadeCoroutineList = new Dictionary<AudioSource, Coroutine>();

    #endregion AudioSourcePool



    #region PoolScripts





    /// <summary>
    /// Returns the new source, or null when the id has no clip. Looping sources get no removal
    /// coroutine and stay until a Stop call. With fade above 0, the source starts silent and FadeIn
    /// raises it at that rate.
    /// </summary>
    AudioSource PlayPooledAudioClip(string soundId, bool loop, float delay, List<AudioSource> audioSourceList, AudioMixerGroup audioMixerGroup, float fade = 0) {
      var audioClip = GetAudioClip(soundId);

      if (audioClip != null) {
        var audioSource = GetAudioSourceFromPool();

        audioSourceList.Add(audioSource);

        audioSource.Stop();
        audioSource.clip = audioClip;
        audioSource.outputAudioMixerGroup = audioMixerGroup;
        audioSource.loop = loop;

        if (delay > 0) {
          audioSource.PlayDelayed(delay);
        } else {
          audioSource.Play();
        }

        if (!loop) {
          StartReturnCoroutine(audioSource, delay);
        }

        if (fade > 0) {
          audioSource.volume = 0;
          StopCoroutineFromList(audioSource, fadeCoroutineList);
          fadeCoroutineList.Add(audioSource, StartCoroutine(FadeIn(audioSource, fade)));
        }

        return audioSource;
      }
      return null;
    }

    void StopPooledAudioClip(string soundId, List<AudioSource> audioSourceList, float fade = 0) {
      var audioClip = GetAudioClip(soundId);

      if (audioClip != null) {
        // Matching is by clip, so every source in the list playing that clip stops. Iterating a
        // separate list allows entries to be removed from audioSourceList inside the loop.
        List<AudioSource> list = audioSourceList.FindAll(a => {
          return a != null && a.clip == audioClip;
        });

        foreach (AudioSource audioSource in list) {
          // With a fade, the source leaves the list at once but is destroyed only when FadeOut
          // brings its volume down to 0.1.
          if (fade > 0) {
            StopCoroutineFromList(audioSource, fadeCoroutineList);
            fadeCoroutineList.Add(audioSource, StartCoroutine(FadeOut(audioSource, fade)));
          } else {
            ReturnAudioSourceToPool(audioSource);
          }

          audioSourceList.Remove(audioSource);
        }
      }
    }

    void StopAllPooledAudioClips(List<AudioSource> audioSourceList, float fade = 0) {
      foreach (AudioSource audioSource in audioSourceList) {
        if (fade > 0) {
          StopCoroutineFromList(audioSource, fadeCoroutineList);
          fadeCoroutineList.Add(audioSource, StartCoroutine(FadeOut(audioSource, fade)));
        } else {
          ReturnAudioSourceToPool(audioSource);
        }
      }
      // The list is cleared after the loop, because removing items while enumerating it would
      // throw.
      audioSourceList.Clear();
    }
    #endregion PoolScripts






    #region PropertiesFunctions


    System.Collections.IEnumerator RemoveReturnAudioSource(AudioSource audioSource, float duration) {
      yield return new WaitForSeconds(duration + 0.2f);
      ReturnAudioSourceToPool(audioSource);
    }

    System.Collections.IEnumerator FadeOut(AudioSource audioSource, float fadeRate) {
      // Stops at 0.1 rather than 0. With rate 2 from full volume, that takes about 0.45 s, and
      // then the source is destroyed.
      while (audioSource.volume > 0.1f) {
        audioSource.volume -= fadeRate * Time.deltaTime;
        yield return null;
      }
      ReturnAudioSourceToPool(audioSource);
    }

    System.Collections.IEnumerator FadeIn(AudioSource audioSource, float fadeRate) {
      while (audioSource.volume < 0.9f) {
        audioSource.volume += fadeRate * Time.deltaTime;
        yield return null;
      }
      // Removes its own entry from fadeCoroutineList and sets the volume to exactly 1, since the
      // loop can exit anywhere from 0.9 up to about 1.
      StopCoroutineFromList(audioSource, fadeCoroutineList);
      audioSource.volume = 1;
    }

    #endregion PropertiesFunctions



    #region Music

    readonly List<AudioSource> musicAudioSources = new List<AudioSource>();

    public void PlayMusic(string soundId) {
      var audioClip = GetAudioClip(soundId);
      // Does nothing if this clip is already in the music list. Otherwise the current music fades
      // out while the new track fades in, so both overlap during the fade.
      if (audioClip != null && musicAudioSources.Find(a => a.clip == audioClip) == null) {
        StopAllMusic();
        PlayPooledAudioClip(soundId, true, 0, musicAudioSources, MusicMixerGroup, musicFade);
      }
    }

    public void StopMusic(string soundId) {
      StopPooledAudioClip(soundId, musicAudioSources, musicFade);
    }

    public void StopAllMusic() {
      StopAllPooledAudioClips(musicAudioSources, musicFade);
    }

    #endregion Music

    #region Ambient

    readonly List<AudioSource> ambientAudioSources = new List<AudioSource>();

    public void PlayAmbient(string soundId) {
      var audioClip = GetAudioClip(soundId);
      // Same single-clip rule and crossfade as PlayMusic, using the ambient list, mixer group and
      // fade rate.
      if (audioClip != null && ambientAudioSources.Find(a => a.clip == audioClip) == null) {
        StopAllAmbient();
        PlayPooledAudioClip(soundId, true, 0, ambientAudioSources, AmbientMixerGroup, ambientFade);
      }
    }

    public void StopAmbient(string soundId) {
      StopPooledAudioClip(soundId, ambientAudioSources, ambientFade);
    }

    public void StopAllAmbient() {
      StopAllPooledAudioClips(ambientAudioSources, ambientFade);
    }

    #endregion Ambient

    #region Sfx

    readonly List<AudioSource> sfxAudioSources = new List<AudioSource>();

    public AudioSource PlaySfx(string soundId) {
      return PlaySfx(soundId, false, 0);
    }

    /// <summary>
    /// Sfx never fades. Pass loop true only for a sound that will be ended with StopSfx or
    /// StopAllSfx, since looping sources are not removed automatically.
    /// </summary>
    public AudioSource PlaySfx(string soundId, bool loop, float delay = 0) {
      return PlayPooledAudioClip(soundId, loop, delay, sfxAudioSources, SfxMixerGroup);
    }

    public void StopSfx(string soundId) {
      StopPooledAudioClip(soundId, sfxAudioSources);
    }

    public void StopAllSfx() {
      StopAllPooledAudioClips(sfxAudioSources);
    }

    #endregion Sfx

  }
}
