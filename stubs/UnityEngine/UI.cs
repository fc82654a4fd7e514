// Stand-in for the Unity engine, not a rebuild: UI components, events and scenes, holding the state
// that the game's scripts set and read. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isEnabled && gameObject.activeInHierarchy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);

        /// <summary>
        /// Empty here, so a text change rebuilds nothing and runs no Shadow.ModifyMesh; in Unity
        /// this marks the graphic for a mesh rebuild that applies its mesh effects.
        /// </summary>
        public virtual void SetVerticesDirty()
        {
        }
    }

    public class Text : Graphic
    {
        string textValue = "";

        public virtual string text
        {
            get => textValue;
            set
            {
                if (textValue != value)
                {
                    textValue = value;
                    SetVerticesDirty();
                }
            }
        }
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get => fill;
            set => fill = value < 0 ? 0 : value > 1 ? 1 : value;
        }

        /// <summary>
        /// This stub copies the sprite rect straight into sizeDelta; Unity divides it by
        /// pixelsPerUnit and also sets anchorMax to anchorMin.
        /// </summary>
        public void SetNativeSize()
        {
            if (sprite != null)
            {
                GetComponent<RectTransform>().sizeDelta = sprite.rect.size;
            }
        }
    }

    public class Button : UIBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>
        /// No pointer click invokes onClick here as it does on a Unity Button; listeners run only
        /// when code calls Invoke.
        /// </summary>
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : UIBehaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
    }

    public class ToggleGroup : UIBehaviour
    {
    }

    public class ScrollRect : UIBehaviour
    {
    }

    public class InputField : UIBehaviour
    {
        public string text { get; set; } = "";
    }

    // 数值总在最小值与最大值之间
    public class Slider : UIBehaviour
    {
        float min;
        float max = 1;
        float current;

        public float minValue
        {
            get => min;
            set { min = value; this.value = current; }
        }

        public float maxValue
        {
            get => max;
            set { max = value; this.value = current; }
        }

        public float value
        {
            get => current;
            set => current = value < min ? min : value > max ? max : value;
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Only the LayoutGroup components on the root object itself are run, with no children and
        /// no size calculation; Unity rebuilds the layout of the whole hierarchy under the root.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            foreach (LayoutGroup group in layoutRoot.gameObject.GetComponents<LayoutGroup>())
            {
                group.SetLayoutHorizontal();
                group.SetLayoutVertical();
            }
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
    }

    public class VertexHelper
    {
        readonly List<UIVertex> stream = new List<UIVertex>();

        public void GetUIVertexStream(List<UIVertex> output)
        {
            output.Clear();
            output.AddRange(stream);
        }

        public void Clear()
        {
            stream.Clear();
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            stream.AddRange(verts);
        }
    }

    public abstract class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);

        public abstract void ModifyMesh(VertexHelper vh);

        // verts[start..end) 变成移动(x, y)并着色的阴影 原顶点接在最后
        protected void ApplyShadow(List<UIVertex> verts, Color color, int start, int end, float x, float y)
        {
            // The shadow colour is used as given; Unity by default (useGraphicAlpha) scales its
            // alpha by each source vertex's alpha.
            for (int i = start; i < end; i++)
            {
                UIVertex vertex = verts[i];
                verts.Add(vertex);
                vertex.position = vertex.position + new Vector3(x, y, 0);
                vertex.color = color;
                verts[i] = vertex;
            }
        }
    }

    public abstract class Outline : Shadow
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // 异步加载在之后的一帧完成 物体保留
    public static class SceneManager
    {
        static Scene activeScene = new Scene { name = "" };
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation { sceneName = sceneName, startFrame = Time.frameCount };
            loading.Add(operation);
            return operation;
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        internal static void Advance()
        {
            foreach (AsyncOperation operation in loading.Where(l => l.startFrame < Time.frameCount).ToArray())
            {
                loading.Remove(operation);
                activeScene = new Scene { name = operation.sceneName };
                operation.isDone = true;
            }
        }
    }
}
