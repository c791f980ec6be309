// Stand-in for Unity's renderer, animation and audio side (Renderer, Material, Sprite, Texture2D,
// Animator, ParticleSystem, AudioSource): nothing is drawn, animated or heard. They keep what the game
// sets, and an Animator runs the few clip ends the host gives it, a set time after a parameter is set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
        public float GetBlendShapeWeight(int index) { return weights.TryGetValue(index, out var w) ? w : 0; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string property, Color value) { colors[property] = value; }
        public Color GetColor(string property) { return colors.TryGetValue(property, out var c) ? c : Color.white; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 }

    /// <summary>Plain stand-in: there are no pixels to read.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(texture.name); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<(string parameter, float seconds, Action<object> end)> clips = new List<(string, float, Action<object>)>();

        public void SetBool(string name, bool value) { Set(name, value); }
        public void SetInteger(string name, int value) { Set(name, value); }
        public void SetTrigger(string name) { Set(name, true); }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) && v is int i ? i : 0; }

        /// <summary>Host: a clip the game's flow waits on; its end runs the given seconds after the parameter
        /// is set, with the value set. An empty parameter is the clip that plays when the animator is enabled.</summary>
        public void AddClip(string parameter, float seconds, Action<object> end) { clips.Add((parameter, seconds, end)); }

        void Set(string name, object value)
        {
            parameters[name] = value;
            if (isActiveAndEnabled) Play(name, value);
        }

        internal void Begin() { Play("", null); }

        void Play(string name, object value)
        {
            foreach (var clip in clips)
                if (clip.parameter == name)
                    Engine.After(clip.seconds, () => { if (this && isActiveAndEnabled) clip.end(value); });
        }
    }

    public class Animation : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public class AudioBehaviour : Behaviour { }

    public class AudioListener : AudioBehaviour
    {
        public static float volume { get; set; } = 1;
    }

    /// <summary>Nothing is heard: a source knows its clip and whether it plays; a clip that doesn't loop
    /// stops after its length, in real time.</summary>
    public class AudioSource : AudioBehaviour
    {
        int startFrame = -1;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }

        public bool isPlaying
        {
            get { return startFrame >= 0 && clip != null && (loop || (Engine.frameCount - startFrame) / 60f < clip.length); }
        }

        public void Play() { startFrame = Engine.frameCount; }
        public void Stop() { startFrame = -1; }
    }
}
