// Stand-in for the Unity engine's scene, UI, TextMeshPro and event modules that src/ calls.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        // The host builds each scene activated, after the old objects are destroyed.
        public static Action<Scene> sceneLoaded;
        static Scene active;
        static AsyncOperation loading;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Destroys and rebuilds inside this call, whereas Unity's LoadScene completes the load in
        /// the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            loading = null;
            foreach (var gameObject in GameObject.all)
            {
                gameObject.destroyed = true;
            }
            GameObject.all.Clear();
            active = new Scene { buildIndex = sceneBuildIndex };
            sceneLoaded?.Invoke(active);
        }

        // Progress climbs 0.1 a frame to 0.9; the frame after, the scene is activated.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => loading = new AsyncOperation { sceneBuildIndex = sceneBuildIndex };

        internal static void Step()
        {
            if (loading?.progress < .9f)
            {
                loading.progress = Math.Min(loading.progress + .1f, .9f);
            }
            else if (loading != null)
            {
                loading.isDone = true;
                LoadScene(loading.sceneBuildIndex);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component { public float value; }

    public class Text : Component { public string text; }

    public class Button : Component { public bool interactable = true; }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component { public string text; }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 position; }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.Serialization { }
