// A stand-in for the Unity engine and its ad service, not the real ones: UI, scenes, pointer events and ads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public int fontSize = 14;
        public Color color;
    }

    public class Image : Component
    {
        public Color color;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Toggle : Component
    {
        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool on;

        // Setting another value calls the listeners, as in Unity.
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        public class ToggleEvent
        {
            private readonly List<Action<bool>> listeners = new List<Action<bool>>();

            public void AddListener(Action<bool> call) { listeners.Add(call); }
            public void Invoke(bool value) { listeners.ForEach(l => l(value)); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects()
        {
            return Engine.all.Where(g => g.transform.parent == null && !g.kept).ToArray();
        }
    }

    public static class SceneManager
    {
        // Filled by the host: builds the named scene.
        public static Action<string> SceneBuilder;

        public static Scene GetActiveScene() { return new Scene(); }

        // Everything not kept with DontDestroyOnLoad goes, then the named scene is built.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject g in GetActiveScene().GetRootGameObjects())
            {
                Engine.Remove(g);
            }
            SceneBuilder(sceneName);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.Advertisements
{
    // The ad service: a test ad is always ready, and Show shows nothing.
    public static class Advertisement
    {
        public static bool IsReady(string placementId) { return true; }
        public static void Show(string placementId) { }
    }
}
