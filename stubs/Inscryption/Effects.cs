// Stand-in for the card game's screen, camera and sound effects, its colours and its resource
// bank: nothing here shows or plays the effects.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public class UIManager : Singleton<UIManager>
    {
        public ScreenEffects Effects => GetComponent<ScreenEffects>() ?? gameObject.AddComponent<ScreenEffects>();
    }

    public class ScreenEffects : MonoBehaviour
    {
        public T GetEffect<T>() where T : Component => GetComponent<T>() ?? gameObject.AddComponent<T>();
    }

    public class ScreenGlitchEffect : MonoBehaviour
    {
        public void SetIntensity(float intensity, float duration) { }
    }

    public class CameraEffects : Singleton<CameraEffects>
    {
        public void Shake(float intensity, float duration) { }
    }

    public class AudioController : Singleton<AudioController>
    {
        public void PlaySound2D(string soundId) { }
    }

    public class GameColors : Singleton<GameColors>
    {
        public Color glowRed = new Color(1f, 0.1f, 0.1f);
    }

    /// <summary>The game's built-in resources by path; the stand-in's are blank, named by their path.</summary>
    public static class ResourceBank
    {
        public static T Get<T>(string pathName) where T : UnityEngine.Object
        {
            var resource = (T)Activator.CreateInstance(typeof(T), true);
            resource.name = pathName;
            return resource;
        }
    }
}
