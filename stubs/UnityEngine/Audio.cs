// Stand-in for the Unity engine's audio mixer (UnityEngine.Audio): AudioMixer, AudioMixerGroup; written for this project's callers.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    /// <summary>A mixer whose exposed parameters are the ones set so far (stub-only public constructor, as no mixer asset exists).</summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            m_Values[name] = value;
            return true;
        }

        /// <summary>False for a parameter never set.</summary>
        public bool GetFloat(string name, out float value)
        {
            return m_Values.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
    }
}
