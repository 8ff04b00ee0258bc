// Stand-in for the Unity engine's built-in components and assets: rendering, audio, UI and events. Blank art: nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader carrying that name in this stub, unlike Unity, whose
        /// Shader.Find returns null when no shader of that name is found.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(Shader shader) { name = shader.name; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name)
        {
            Color value;
            return colors.TryGetValue(name, out value) ? value : Color.white;
        }
    }

    public class Sprite : Object { }

    public class Animator : Behaviour
    {
        public string state;
        public void CrossFade(string stateName, float normalizedTransitionDuration) { state = stateName; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// In this stub isPlaying turns true whenever a clip is set and then stays true, while in
        /// Unity it goes back to false once the clip finishes playing.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
    }

    /// <summary>
    /// Hides its children from view (and from the player's clicks) at alpha 0.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    [Serializable]
    public class RectTransform
    {
        public Vector2 anchoredPosition;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> exposed = new Dictionary<string, float>();

        /// <summary>
        /// Stub-only: the mixer's exposed parameters, each starting at 0 dB.
        /// </summary>
        public AudioMixer(params string[] exposedParameters)
        {
            foreach (string parameter in exposedParameters) exposed[parameter] = 0;
        }

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return exposed.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public RectTransform rectTransform = new RectTransform();

        /// <summary>
        /// Blank art has no size to take.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Slider : Behaviour
    {
        [SerializeField] float m_Value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return m_Value; }
            set
            {
                // The new value is taken without clamping here, whereas Unity's Slider clamps it
                // to minValue..maxValue (0..1 by default) before comparing it and raising
                // onValueChanged.
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [SerializeField] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
