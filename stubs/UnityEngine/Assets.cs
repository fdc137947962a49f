// Stand-in for the Unity engine: Resources and the assets it loads, sound, curves and canvases.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        // For the host: a blank placeholder picture of the given size.
        public static Sprite CreatePlaceholder(string name, float width, float height)
        {
            return new Sprite { name = name, rect = new Rect(0, 0, width, height) };
        }
    }

    // Loads from the Resources folder beside the game's assembly: .txt as TextAsset, an image file as a
    // Sprite named after it, .json as a ScriptableObject subclass.
    public static class Resources
    {
        public static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            string basePath = Path.Combine(root, path);
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(TextAsset) && File.Exists(basePath + ".txt"))
            {
                return (T)(Object)new TextAsset { name = name, text = File.ReadAllText(basePath + ".txt") };
            }
            if (typeof(T) == typeof(Sprite))
            {
                string file = new[] { ".png", ".jpg" }.Select(e => basePath + e).FirstOrDefault(File.Exists);
                if (file == null) return null;
                float w = 100, h = 100;
                byte[] head = File.ReadAllBytes(file).Take(24).ToArray();
                if (file.EndsWith(".png") && head.Length == 24)
                {
                    w = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
                    h = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
                }
                return (T)(Object)Sprite.CreatePlaceholder(name, w, h);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && File.Exists(basePath + ".json"))
            {
                T asset = (T)JsonConvert.DeserializeObject(File.ReadAllText(basePath + ".json"), typeof(T));
                asset.name = name;
                return asset;
            }
            return null;
        }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    // There is no speaker: a sound that plays unmuted prints "♪ <clip>", a playing loop that stops prints
    // "♪ <clip> stop".
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            isPlaying = loop;
            Print(clip.name);
        }

        public void Stop()
        {
            if (isPlaying && clip != null) Print(clip.name + " stop");
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip c, float volumeScale = 1f)
        {
            if (c != null) Print(c.name);
        }

        private void Print(string text)
        {
            if (!mute) Console.Out.WriteLine("♪ " + text);
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Evaluated linearly between its keys, held flat outside them.
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    // A root canvas fills the screen: an overlay one has world position = screen pixels, a camera one is
    // scaled so that Camera.main maps its units to pixels.
    public class Canvas : Behaviour
    {
        private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        private float m_ScaleFactor = 1f;

        public int sortingOrder;
        public Camera worldCamera;

        public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; FitToScreen(); } }
        public float scaleFactor { get { return m_ScaleFactor; } set { m_ScaleFactor = value; FitToScreen(); } }

        public bool isRootCanvas
        {
            get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; }
        }

        // For the host: places and sizes the canvas for the screen.
        public void FitToScreen()
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null) return;
            rt.sizeDelta = new Vector2(Screen.width / m_ScaleFactor, Screen.height / m_ScaleFactor);
            rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 0.5f);
            bool overlay = m_RenderMode == RenderMode.ScreenSpaceOverlay;
            float scale = overlay ? m_ScaleFactor : m_ScaleFactor * Camera.main.worldPerPixel;
            rt.localScale = new Vector3(scale, scale, scale);
            rt.position = overlay ? new Vector3(Screen.width / 2f, Screen.height / 2f, 0) : Vector3.zero;
        }

        // For the host: the screen point of a world position on this canvas.
        public Vector3 WorldToScreen(Vector3 world)
        {
            return m_RenderMode == RenderMode.ScreenSpaceOverlay ? world : Camera.main.WorldToScreenPoint(world);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
