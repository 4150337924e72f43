// Stand-in for Unity's UI (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement).
// Nothing is drawn: the components hold the state that the scripts set and read.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Sprite overrideSprite;
        public Color color = Color.white;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue = 0;
        public float maxValue = 1;
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>Scenes are registered by the host (Host.AddScene); a load switches at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int buildIndex) { Host.pendingScene = buildIndex; }
        public static void LoadScene(string name) { LoadScene(IndexOf(name)); }
        public static AsyncOperation LoadSceneAsync(string name)
        {
            Host.pendingAsync = new AsyncOperation { buildIndex = IndexOf(name) };
            return Host.pendingAsync;
        }
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Host.activeScene, name = Host.scenes[Host.activeScene].Key };
        }
        static int IndexOf(string name) { return Host.scenes.First(s => s.Value.Key == name).Key; }
    }
}
