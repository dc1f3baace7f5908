// Stand-in for UnityEngine.UI (uGUI): graphics, selectables, scroll rects and layout hold their values; no drawing.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		// The canvas renderer's tint that CrossFade* drives (it multiplies color when drawn).
		Color m_CrossFadeColor = Color.white;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		// No frames are drawn, so the fade lands on its target at once.
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			m_CrossFadeColor.a = alpha;
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			float a = m_CrossFadeColor.a;
			m_CrossFadeColor = targetColor;
			if (!useAlpha)
			{
				m_CrossFadeColor.a = a;
			}
		}

		/// <summary>
		/// Image keeps this empty body, so its rect keeps its size; Unity's Image resizes the rect
		/// to its sprite's pixel size.
		/// </summary>
		public virtual void SetNativeSize()
		{
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		// As Unity: interactable, and no parent CanvasGroup turns interaction off.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable)
			{
				return false;
			}
			// Every ancestor group counts here; Unity stops the walk at a group set to ignore
			// parent groups.
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable)
				{
					return false;
				}
			}
			return true;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		/// <summary>
		/// Any pointer button presses the button here; Unity's Button returns without pressing
		/// unless the left button was used.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			Press();
		}

		/// <summary>
		/// A player's tap on the button: onClick runs only when the button is active, enabled and
		/// interactable and no parent CanvasGroup blocks input. Returns whether it ran.
		/// </summary>
		public bool Press()
		{
			if (!enabled || !gameObject.activeInHierarchy || !IsInteractable())
			{
				return false;
			}
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.blocksRaycasts)
				{
					return false;
				}
			}
			m_OnClick.Invoke();
			return true;
		}
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IEndDragHandler
	{
		public enum MovementType
		{
			Unrestricted,
			Elastic,
			Clamped,
		}

		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		[SerializeField] RectTransform m_Content;
		[SerializeField] MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] float m_DecelerationRate = 0.135f;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
		Vector2 m_Velocity;
		bool m_Dragging;

		public RectTransform content
		{
			get { return m_Content; }
			set { m_Content = value; }
		}

		public MovementType movementType
		{
			get { return m_MovementType; }
			set { m_MovementType = value; }
		}

		public ScrollRectEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public Vector2 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		public Vector2 normalizedPosition
		{
			get { return m_NormalizedPosition; }
			set { SetNormalizedPosition(value); }
		}

		public float horizontalNormalizedPosition
		{
			get { return m_NormalizedPosition.x; }
			set { SetNormalizedPosition(new Vector2(value, m_NormalizedPosition.y)); }
		}

		public float verticalNormalizedPosition
		{
			get { return m_NormalizedPosition.y; }
			set { SetNormalizedPosition(new Vector2(m_NormalizedPosition.x, value)); }
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			m_Dragging = true;
			m_Velocity = Vector2.zero;
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			m_Dragging = false;
		}

		// Inertia: the content keeps moving with velocity, which decays as in Unity.
		protected virtual void LateUpdate()
		{
			float dt = Time.unscaledDeltaTime;
			if (m_Dragging || (m_Velocity.x == 0f && m_Velocity.y == 0f) || dt <= 0f)
			{
				return;
			}
			Vector2 range = ScrollRange();
			Vector2 pos = m_NormalizedPosition;
			if (range.x > 0f)
			{
				pos.x -= m_Velocity.x * dt / range.x;
			}
			if (range.y > 0f)
			{
				pos.y -= m_Velocity.y * dt / range.y;
			}
			// The step above moved the position by the velocity from before this decay; Unity
			// decays first and moves by the decayed value, and it skips inertia entirely when
			// inertia is turned off.
			float decay = System.MathF.Pow(m_DecelerationRate, dt);
			m_Velocity = new Vector2(System.Math.Abs(m_Velocity.x * decay) < 1f ? 0f : m_Velocity.x * decay,
				System.Math.Abs(m_Velocity.y * decay) < 1f ? 0f : m_Velocity.y * decay);
			SetNormalizedPosition(pos);
		}

		// How far the content can move inside the view (content anchored at the view's top left).
		Vector2 ScrollRange()
		{
			RectTransform view = GetComponent<RectTransform>();
			if (m_Content == null || view == null)
			{
				return Vector2.zero;
			}
			return new Vector2(m_Content.rect.width - view.rect.width, m_Content.rect.height - view.rect.height);
		}

		void SetNormalizedPosition(Vector2 value)
		{
			// Elastic clamps here just as Clamped does; in Unity an elastic view may pass its ends
			// and spring back.
			if (m_MovementType != MovementType.Unrestricted)
			{
				value = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
			}
			if (value.x == m_NormalizedPosition.x && value.y == m_NormalizedPosition.y)
			{
				return;
			}
			m_NormalizedPosition = value;
			Vector2 range = ScrollRange();
			if (m_Content != null)
			{
				m_Content.anchoredPosition = new Vector2(range.x > 0f ? -value.x * range.x : 0f,
					range.y > 0f ? (1f - value.y) * range.y : 0f);
			}
			// Listeners run at once from every setter; Unity raises onValueChanged later, from its
			// LateUpdate, after the content has moved.
			m_OnValueChanged.Invoke(value);
		}
	}

	public class GraphicRaycaster : BaseRaycaster
	{
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		// Sizes are not computed in the stand-in; children keep the sizes they were given.
		public virtual void CalculateLayoutInputVertical()
		{
		}
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint
		{
			Flexible,
			FixedColumnCount,
			FixedRowCount,
		}

		[SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] Constraint m_Constraint;

		public Vector2 cellSize
		{
			get { return m_CellSize; }
			set { m_CellSize = value; }
		}

		public Constraint constraint
		{
			get { return m_Constraint; }
			set { m_Constraint = value; }
		}
	}

	public static class LayoutUtility
	{
		// With no layout elements measured, an item prefers the height it has.
		public static float GetPreferredHeight(RectTransform rect)
		{
			return rect.rect.height;
		}
	}
}
