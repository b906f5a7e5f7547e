// Stand-in for UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and
// UnityEngine.SceneManagement: just what the game's scripts and the host call. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Takes effect at the end of the frame, as in Unity.
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }

        internal static void Loaded(Scene scene, LoadSceneMode mode)
        {
            if (sceneLoaded != null) Engine.Guard(() => sceneLoaded(scene, mode));
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        Material graphic_material;

        public Color color { get; set; } = Color.white;
        public float alpha { get; internal set; } = 1f;
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public Material material
        {
            get { return graphic_material ?? (graphic_material = new Material((Shader)null) { name = "Default UI Material" }); }
            set { graphic_material = value; }
        }

        /// <summary>
        /// ignoreTimeScale is ignored here: the fade runs on scaled time and stalls while timeScale
        /// is 0, whereas Unity honours the flag.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            DG.Tweening.Tween.Start<DG.Tweening.Tweener>(this, () => new[] { this.alpha }, v => this.alpha = v[0], new[] { alpha }, duration);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture2D texture { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; }
    }

    public struct ColorBlock
    {
        public Color normalColor, pressedColor;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        Image target_image;

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, pressedColor = new Color(0.78f, 0.78f, 0.78f) };
        public Image image { get { return target_image ?? GetComponent<Image>(); } set { target_image = value; } }
    }
}
