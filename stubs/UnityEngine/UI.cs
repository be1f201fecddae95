// Stand-in for Unity UI (UnityEngine.UI) and its event interfaces (UnityEngine.EventSystems).
// Graphics keep their colour, sprite and text; pointer events come from Input.cs.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }

    public class BaseEventData
    {
        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public int pointerId { get; set; }
        public int clickCount { get; set; }
        public bool dragging { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
        public static UIVertex simpleVert { get { return new UIVertex { color = new Color32(255, 255, 255, 255), normal = Vector3.back }; } }
    }
}

namespace UnityEngine.UI
{
    public interface IMeshModifier { void ModifyMesh(VertexHelper vh); }

    // A mesh under construction: vertices and triangle indices.
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public int currentVertCount { get { return verts.Count; } }
        public int currentIndexCount { get { return indices.Count; } }
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) { verts.Add(v); }
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { verts[i] = vertex; }
        public void AddUIVertexStream(List<UIVertex> stream, List<int> streamIndices)
        {
            int start = verts.Count;
            verts.AddRange(stream);
            foreach (int i in streamIndices) indices.Add(start + i);
        }
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(verts[i]);
        }
        public void Dispose() { }
    }

    public abstract class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;
        Material m_Material;
        internal readonly List<UIVertex> mesh = new List<UIVertex>();
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual Material material { get { return m_Material; } set { m_Material = value; } }
        public bool raycastTarget { get; set; } = true;
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        // Builds the quad of the rectangle and lets the mesh modifiers on the object change it.
        public virtual void SetVerticesDirty()
        {
            // Unlike Unity, where this call only marks the vertices dirty and the mesh is rebuilt
            // at the next canvas update, this stub builds the mesh and runs the mesh modifiers at
            // once.
            VertexHelper vh = new VertexHelper();
            Rect r = rectTransform != null ? rectTransform.rect : new Rect(-50f, -50f, 100f, 100f);
            Vector2[] corners = { new Vector2(r.xMin, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax), new Vector2(r.xMax, r.yMin) };
            Vector2[] uvs = { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
            for (int i = 0; i < 4; i++)
            {
                UIVertex v = UIVertex.simpleVert;
                v.position = corners[i]; v.uv0 = uvs[i]; v.color = color;
                vh.AddVert(v);
            }
            vh.AddTriangle(0, 1, 2); vh.AddTriangle(2, 3, 0);
            foreach (IMeshModifier m in GetComponents<IMeshModifier>())
                if (!(m is Behaviour) || ((Behaviour)m).isActiveAndEnabled) m.ModifyMesh(vh);
            vh.GetUIVertexStream(mesh);
        }
        protected virtual void OnEnable() { SetVerticesDirty(); }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        Sprite m_Sprite;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; SetVerticesDirty(); } }
        /// <summary>
        /// Setting overrideSprite here replaces sprite itself. In Unity it sets a separate override
        /// that is shown in place of sprite and leaves sprite unchanged.
        /// </summary>
        public Sprite overrideSprite { get { return m_Sprite; } set { sprite = value; } }
        public Type type { get; set; }
        public bool preserveAspect { get; set; }
        /// <summary>
        /// This stub does not clamp the value, unlike Unity, which clamps fillAmount to the range 0
        /// to 1.
        /// </summary>
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public virtual bool IsInteractable() { return interactable && isActiveAndEnabled; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public Vector2 velocity { get; set; }
        /// <summary>
        /// These are only stored here. In Unity, setting a normalized position moves the content.
        /// </summary>
        public Vector2 normalizedPosition { get; set; }
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        /// <summary>
        /// This stub arranges no children. Unity's layout groups place them using padding and
        /// spacing.
        /// </summary>
        RectOffset m_Padding = new RectOffset();
        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
        protected virtual void OnEnable() { Graphic g = graphic; if (g != null && g.isActiveAndEnabled) g.SetVerticesDirty(); }
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
        /// <summary>
        /// The body is empty in this stub, so Shadow and Outline add nothing to the mesh. Unity's
        /// Shadow adds offset copies of the vertices in effectColor.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh) { }
    }

    public class Outline : Shadow { }
}
