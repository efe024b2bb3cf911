// Stand-in for Unity's UI, event, scene and web-request modules: only the members the game and its start call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value = "";
        readonly List<Action> dirtyVertices = new List<Action>();
        /// <summary>Setting a different text dirties the vertices, which calls the registered callbacks.</summary>
        public string text
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                foreach (Action callback in dirtyVertices.ToArray()) callback();
            }
        }
        public void RegisterDirtyVerticesCallback(Action callback) => dirtyVertices.Add(callback);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>Listeners run in the order they were added: the scene's On Click calls first.</summary>
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke()
            {
                foreach (Action call in listeners.ToArray()) call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string active;
        public static Scene GetActiveScene() => new Scene { name = active };
        /// <summary>Done at the end of the frame: the scene's objects are destroyed, those kept by
        /// DontDestroyOnLoad stay, and the start builds the scene again.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    /// <summary>Reads a local file; the request is done at once and holds nothing to release.</summary>
    public class UnityWebRequest : IDisposable
    {
        public void Dispose() { }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        string uri;
        public static UnityWebRequest Get(string uri) => new UnityWebRequest { uri = uri };
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            downloadHandler.text = File.Exists(uri) ? File.ReadAllText(uri) : "";
            return new UnityWebRequestAsyncOperation();
        }
    }
}
