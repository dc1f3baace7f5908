// Stand-in for the LoopScrollRect plug-in base: a scroll list that makes and recycles item objects at its ends.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class LoopScrollRect : UIBehaviour
	{
		public RectTransform content;
		// The item made for each new index (the plug-in's prefab source), and how many there are (-1: endless).
		public GameObject itemPrefab;
		public int totalCount = -1;

		protected GridLayoutGroup m_GridLayout;
		protected int directionSign;
		protected float threshold;
		protected float m_ContentSpacing;

		int itemTypeStart;
		int itemTypeEnd;

		protected float contentSpacing
		{
			get { return m_ContentSpacing; }
		}

		protected abstract float GetSize(RectTransform item);
		protected abstract float GetDimension(Vector2 vector);
		protected abstract Vector2 GetVector(float value);
		protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

		protected override void Awake()
		{
			if (content != null)
			{
				m_GridLayout = content.GetComponent<GridLayoutGroup>();
			}
		}

		protected float NewItemAtStart()
		{
			if (itemPrefab == null || content == null || (totalCount >= 0 && itemTypeStart <= 0))
			{
				return 0f;
			}
			itemTypeStart--;
			RectTransform item = NewItem();
			item.SetSiblingIndex(0);
			return GetSize(item);
		}

		protected float NewItemAtEnd()
		{
			if (itemPrefab == null || content == null || (totalCount >= 0 && itemTypeEnd >= totalCount))
			{
				return 0f;
			}
			itemTypeEnd++;
			return GetSize(NewItem());
		}

		protected float DeleteItemAtStart()
		{
			if (content == null || content.childCount == 0)
			{
				return 0f;
			}
			itemTypeStart++;
			return DeleteItem(content.GetChild(0));
		}

		protected float DeleteItemAtEnd()
		{
			if (content == null || content.childCount == 0)
			{
				return 0f;
			}
			itemTypeEnd--;
			return DeleteItem(content.GetChild(content.childCount - 1));
		}

		RectTransform NewItem()
		{
			// Every call makes a fresh copy, and DeleteItem destroys removed ones. The plug-in
			// takes items from its prefab source, hands them back to it for reuse and fills them
			// through its data source, none of which happens in this stub.
			GameObject item = Instantiate(itemPrefab, content, false);
			return item.GetComponent<RectTransform>();
		}

		float DeleteItem(Transform item)
		{
			float size = GetSize(item.GetComponent<RectTransform>());
			item.SetParent(null);
			Destroy(item.gameObject);
			return size;
		}
	}
}
