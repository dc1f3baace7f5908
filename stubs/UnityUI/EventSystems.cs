// Stand-in for UnityEngine.EventSystems (UIBehaviour, EventSystem, pointer data, handler interfaces).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void Start()
		{
		}

		protected virtual void OnDisable()
		{
		}

		protected virtual void OnDestroy()
		{
		}
	}

	public class BaseEventData
	{
		/// <summary>
		/// The event system passed in is not kept, whereas Unity's event data stores it.
		/// </summary>
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public Camera pressEventCamera { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
	}

	public abstract class BaseInputModule : UIBehaviour
	{
	}

	public class StandaloneInputModule : BaseInputModule
	{
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem s_Current;

		// The scene's event system; a phone scene always has one, so one is made when none exists.
		public static EventSystem current
		{
			get
			{
				if (s_Current == null)
				{
					s_Current = FindObjectOfType<EventSystem>();
				}
				// Unity gives null when no event system is enabled; here one is found or created
				// instead.
				if (s_Current == null)
				{
					s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
				}
				return s_Current;
			}
		}

		/// <summary>
		/// No OnDisable clears this, so a disabled event system stays current; Unity drops an event
		/// system from current when it is disabled.
		/// </summary>
		protected override void OnEnable()
		{
			s_Current = this;
		}

		// Hit test over the live raycast-target graphics (screen-space overlay: world corners are
		// screen pixels); top-most first, as drawn in hierarchy order.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			Vector2 point = eventData.position;
			var hits = new List<KeyValuePair<string, GameObject>>();
			foreach (Graphic graphic in FindObjectsOfType<Graphic>())
			{
				if (!graphic.raycastTarget || !graphic.enabled || !graphic.gameObject.activeInHierarchy)
				{
					continue;
				}
				RectTransform rt = graphic.GetComponent<RectTransform>();
				if (rt == null || !Contains(rt, point) || !BlocksRaycasts(graphic.transform) || !RaycasterOn(graphic.transform))
				{
					continue;
				}
				hits.Add(new KeyValuePair<string, GameObject>(DrawOrder(graphic.transform), graphic.gameObject));
			}
			// Only hierarchy position decides the order; Unity also ranks hits by canvas sort
			// order.
			hits.Sort((a, b) => string.CompareOrdinal(b.Key, a.Key));
			foreach (var hit in hits)
			{
				raycastResults.Add(new RaycastResult { gameObject = hit.Value });
			}
		}

		static bool Contains(RectTransform rt, Vector2 point)
		{
			var corners = new Vector3[4];
			rt.GetWorldCorners(corners);
			float xMin = corners[0].x, xMax = corners[0].x, yMin = corners[0].y, yMax = corners[0].y;
			foreach (Vector3 c in corners)
			{
				xMin = System.Math.Min(xMin, c.x);
				xMax = System.Math.Max(xMax, c.x);
				yMin = System.Math.Min(yMin, c.y);
				yMax = System.Math.Max(yMax, c.y);
			}
			return point.x >= xMin && point.x <= xMax && point.y >= yMin && point.y <= yMax;
		}

		static bool BlocksRaycasts(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.blocksRaycasts)
				{
					return false;
				}
			}
			return true;
		}

		// A canvas whose GraphicRaycaster is disabled takes no hits (canvases without one are let through).
		static bool RaycasterOn(Transform t)
		{
			// In Unity a graphic gets no hits at all unless its canvas has a GraphicRaycaster.
			for (; t != null; t = t.parent)
			{
				GraphicRaycaster raycaster = t.GetComponent<GraphicRaycaster>();
				if (raycaster != null)
				{
					return raycaster.enabled;
				}
			}
			return true;
		}

		static string DrawOrder(Transform t)
		{
			string key = "";
			for (; t != null; t = t.parent)
			{
				key = t.GetSiblingIndex().ToString("D5") + "/" + key;
			}
			return key;
		}
	}
}
