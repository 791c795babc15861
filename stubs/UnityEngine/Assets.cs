// Stand-in for Unity's asset and plain component types (Sprite, AudioClip, AudioSource, Camera, Canvas, CanvasGroup, ScriptableObject) and the script attributes: data holders only, no rendering or sound.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public sealed class Sprite : Object { }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        public AudioClip clip;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public sealed class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float fieldOfView = 60f;

        // the enabled camera tagged MainCamera, else the first enabled camera, else a placeholder camera object
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var go in EngineLoop.LiveObjects())
                {
                    var c = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (c == null || !c.enabled) continue;
                    if (go.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                if (first != null) return first;
                return new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            }
        }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public static class RectTransformUtility
    {
        // no rendering: the screen point of a world position is its x and y
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return new Vector2(worldPoint.x, worldPoint.y); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    // AddComponent adds the required component first
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
