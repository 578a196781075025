using UnityEngine;
using UnityEngine.Audio;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// SoundService is a MonoBehaviour; it gets its own GameObject, which also hosts the
    /// AudioSources it adds. The mixer and its groups are what the scene's sound object carries.
    /// </summary>
    public class SoundInstaller : Installer<SoundInstaller>
    {
        public override void InstallBindings()
        {
            SoundService soundService = new GameObject("SoundService").AddComponent<SoundService>();
            soundService.AudioMixer = new AudioMixer();
            soundService.MusicMixerGroup = new AudioMixerGroup();
            soundService.SfxMixerGroup = new AudioMixerGroup();
            soundService.AmbientMixerGroup = new AudioMixerGroup();
            Container.Bind<SoundService>().FromInstance(soundService).AsSingle();
        }
    }
}
