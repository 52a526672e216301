// Stand-ins for Unity's AudioSource, Canvas, CanvasGroup and Renderer (not Unity's code). Nothing is
// heard: AudioSource keeps its state and records every clip it starts in AudioSource.Played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        /// <summary>Stand-in only: the name of every clip started (PlayDelayed, PlayOneShot), in order.</summary>
        public static readonly List<string> Played = new List<string>();

        [SerializeField] float m_Volume = 1;
        bool m_Playing, m_Paused;

        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public bool playOnAwake { get; set; } = true;
        public float volume { get => m_Volume; set => m_Volume = Math.Max(0f, Math.Min(1f, value)); }
        public bool isPlaying => m_Playing && !m_Paused;

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            m_Playing = true;
            m_Paused = false;
            Played.Add(clip.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) Played.Add(clip.name);
        }

        public void Stop() => m_Playing = m_Paused = false;
        public void Pause() => m_Paused = true;
        public void UnPause() => m_Paused = false;
    }

    public sealed class Canvas : Behaviour
    {
        [field: SerializeField] public bool overrideSorting { get; set; }
        [field: SerializeField] public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1;

        public float alpha { get => m_Alpha; set => m_Alpha = Math.Max(0f, Math.Min(1f, value)); }
    }

    public class Renderer : Component
    {
        [field: SerializeField] public int sortingOrder { get; set; }
    }
}
