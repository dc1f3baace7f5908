/*
 * Specialises the looping scroll list for vertical scrolling: it reads and writes only the y axis
 * and measures items by height. Each update, UpdateItems compares the visible area with the
 * laid-out content, creates or recycles an item at either end, and reports whether anything
 * changed.
 */
namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Loop Vertical Scroll Rect", 51)]
	[DisallowMultipleComponent]
	public class LoopVerticalScrollRect : LoopScrollRect
	{
		/// <summary>
		/// Height one item takes, spacing included; with a grid every item uses the fixed cell
		/// height instead of its own preferred height.
		/// </summary>
		protected override float GetSize(RectTransform item)
		{
			var size = contentSpacing;
			if (m_GridLayout != null)
			{
				size += m_GridLayout.cellSize.y;
			}
			else
			{
				size += LayoutUtility.GetPreferredHeight(item);
			}
			return size;
		}

		protected override float GetDimension(Vector2 vector)
		{
			return vector.y;
		}

		protected override Vector2 GetVector(float value)
		{
			return new Vector2(0, value);
		}

		protected override void Awake()
		{
			base.Awake();

			directionSign = -1;

			// Any grid constraint other than a fixed column count is reported as an error, but
			// Awake still carries on.
			GridLayoutGroup layout = content.GetComponent<GridLayoutGroup>();
			if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
			{
				Debug.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
			}
		}

		protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
		{
			bool changed = false;
			if (viewBounds.min.y < contentBounds.min.y + 1)
			{
				// add to end
				float size = NewItemAtEnd();
				if (size > 0)
				{
					// Keeps threshold at 1.1 times the largest item added. With a 100-unit item it
					// becomes 110, so removal needs over 110 units beyond the view and still
					// leaves more than the 1-unit add margin, which stops adding and removing from
					// alternating.
					if (threshold < size)
					{
						threshold = size * 1.1f;
					}
					changed = true;
				}
			}
			else if (viewBounds.min.y > contentBounds.min.y + threshold)
			{
				// remove from end
				float size = DeleteItemAtEnd();
				if (size > 0)
				{
					changed = true;
				}
			}

			if (viewBounds.max.y > contentBounds.max.y - 1)
			{
				// add to start
				float size = NewItemAtStart();
				if (size > 0)
				{
					if (threshold < size)
					{
						threshold = size * 1.1f;
					}
					changed = true;
				}
			}
			else if (viewBounds.max.y < contentBounds.max.y - threshold)
			{
				// remove from start
				float size = DeleteItemAtStart();
				if (size > 0)
				{
					changed = true;
				}
			}
			return changed;
		}
	}
}
