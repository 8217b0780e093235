// Stand-in for the game engine's renderers, animation, audio and particles, kept as plain state
// (nothing is drawn or heard): Sprite, Renderer, SpriteRenderer, SortingGroup, Animator, AudioClip,
// AudioSource, AudioListener, ParticleSystem. Not the engine: written from what src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Art is not shipped: a sprite is a blank placeholder with a name.</summary>
    public class Sprite : Object { public Sprite(string name = "sprite") { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name = "clip") { this.name = name; } }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    /// <summary>Animator parameters are stored and can be read back; no clip is played, so the host or
    /// a test calls a clip's event methods itself.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>Every trigger set, in order, for reading back.</summary>
        public List<string> Triggers = new List<string>();

        public void SetTrigger(string name) => Triggers.Add(name);
        public void ResetTrigger(string name) => Triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>Seconds a one-shot play lasts in the stand-in.</summary>
        public float clipLength = 1f;
        float playedAt = -1;
        bool playing;
        public bool isPlaying => playing && (loop || Time.time < playedAt + clipLength) && !AudioListener.pause;
        public void Play() { playing = true; playedAt = Time.time; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        /// <summary>Seconds the particles of one play live; a looping system lives until stopped.</summary>
        public float duration = 1f;
        public bool loop;
        float playedAt = -1;
        bool playing;
        public int PlayCount;
        public bool isPlaying => playing && (loop || Time.time < playedAt + duration);
        public bool IsAlive(bool withChildren = true) => isPlaying;
        public void Play(bool withChildren = true) { playing = true; playedAt = Time.time; PlayCount++; }
        public void Stop(bool withChildren = true) => playing = false;
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }
}

namespace UnityEngine.U2D { internal static class SpriteShapes { } }
