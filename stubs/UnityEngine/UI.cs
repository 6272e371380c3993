// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events):
// graphics keep the vertices their mesh is built from, buttons keep their listeners; nothing is
// drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke() { foreach (var l in listeners.ToList()) l(); }

        /// <summary>A clone keeps the calls made on objects of the cloned hierarchy, pointed at their clones.</summary>
        internal UnityEvent Clone(IDictionary<object, object> map)
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.listeners = listeners.Where(l => l.Target != null && map.ContainsKey(l.Target))
                .Select(l => (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map[l.Target], l.Method)).ToList();
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class EventSystem : UIBehaviour { }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here, while Unity's BaseEventData keeps it and uses
        /// it to reach the current input module and the selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class UIBehaviour : MonoBehaviour { }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Does nothing here, so clicks reach no handler, whereas Unity's EventTrigger runs the
        /// entries registered for the pointer-click event.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;

        public static UIVertex simpleVert { get { return new UIVertex { color = Color.white }; } }
    }

    public interface IMeshModifier
    {
        void ModifyMesh(Mesh mesh);
        void ModifyMesh(VertexHelper verts);
    }

    public class VertexHelper : IDisposable
    {
        internal readonly List<UIVertex> verts = new List<UIVertex>();
        internal readonly List<int> indices = new List<int>();

        public VertexHelper() { }

        public VertexHelper(Mesh m)
        {
            verts.AddRange(m.vertices);
            indices.AddRange(m.triangles);
        }

        public int currentVertCount { get { return verts.Count; } }

        public void Clear()
        {
            verts.Clear();
            indices.Clear();
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 });
        }

        public void AddVert(UIVertex v) { verts.Add(v); }

        public void AddTriangle(int idx0, int idx1, int idx2) { indices.AddRange(new[] { idx0, idx1, idx2 }); }

        public void AddUIVertexQuad(UIVertex[] quad)
        {
            int start = verts.Count;
            verts.AddRange(quad);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }

        public void FillMesh(Mesh mesh)
        {
            mesh.vertices.Clear();
            mesh.vertices.AddRange(verts);
            mesh.triangles.Clear();
            mesh.triangles.AddRange(indices);
        }

        public void Dispose() { }
    }

    /// <summary>
    /// Setting color (or enabling) rebuilds the mesh: OnPopulateMesh, then every IMeshModifier on
    /// the object. The result is kept in vertices and triangles.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        public List<UIVertex> vertices = new List<UIVertex>();
        public List<int> triangles = new List<int>();

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; Rebuild(); }
        }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        protected virtual void OnEnable() { Rebuild(); }

        /// <summary>The engine rebuilds at the next canvas update; here it rebuilds at once.</summary>
        public virtual void SetVerticesDirty() { Rebuild(); }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = rectTransform.rect;
            vh.Clear();
            vh.AddVert(new Vector3(r.x, r.y), color, Vector2.zero);
            vh.AddVert(new Vector3(r.x, r.y + r.height), color, Vector2.zero);
            vh.AddVert(new Vector3(r.x + r.width, r.y + r.height), color, Vector2.zero);
            vh.AddVert(new Vector3(r.x + r.width, r.y), color, Vector2.zero);
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        private void Rebuild()
        {
            if (gameObject == null) return;
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (var m in gameObject.All<IMeshModifier>().ToList()) m.ModifyMesh(vh);
            vertices = new List<UIVertex>(vh.verts);
            triangles = new List<int>(vh.indices);
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int fontSize = 14;

        /// <summary>Half the font size per character; no font is measured.</summary>
        public float preferredWidth { get { return (text ?? "").Length * fontSize * 0.5f; } }
    }

    public class Image : MaskableGraphic
    {
        private Sprite overrideSprite_;
        public Sprite sprite;
        public float fillAmount = 1;

        public Sprite overrideSprite
        {
            get { return overrideSprite_ != null ? overrideSprite_ : sprite; }
            set { overrideSprite_ = value; }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        /// <summary>Interactable, and not inside a CanvasGroup that blocks interaction.</summary>
        public bool IsInteractable()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable) return false;
            }
            return interactable;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize;
    }

    public class ContentSizeFitter : UIBehaviour
    {
        /// <summary>
        /// Both do nothing here, whereas Unity's ContentSizeFitter resizes the rect transform along
        /// that axis to the size its fit mode asks for.
        /// </summary>
        public void SetLayoutVertical() { }
        public void SetLayoutHorizontal() { }
    }
}
