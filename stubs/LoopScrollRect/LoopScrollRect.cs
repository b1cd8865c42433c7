// Stand-in of the LoopScrollRect library's base class (outside code, not the library): lays rows through the
// derived class's UpdateItems/GetSize; each row is a copy of the cell prefab and receives ScrollCellIndex(row).
// It sits in UnityEngine, the parent of UnityEngine.UI, so that the scripts that only import UnityEngine or SG find it.
using UnityEngine.UI;

namespace UnityEngine
{
    public abstract class LoopScrollRect : MonoBehaviour
    {
        /// <summary>The row prefab that the scene gives the list.</summary>
        public GameObject cellPrefab;
        public int totalCount;
        public RectTransform content;
        public Scrollbar verticalScrollbar;
        protected float contentSpacing;
        protected GridLayoutGroup m_GridLayout;
        protected int directionSign;
        protected float threshold;
        protected int itemTypeStart, itemTypeEnd;

        protected virtual void Awake()
        {
            if (content != null) m_GridLayout = content.GetComponent<GridLayoutGroup>();
        }

        protected abstract float GetSize(RectTransform item);
        protected abstract float GetDimension(Vector2 vector);
        protected abstract Vector2 GetVector(float value);
        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        /// <summary>Clears the content and lays rows from offset on, as many as the view (this object's height) holds.</summary>
        public void RefillCells(int offset = 0)
        {
            foreach (Transform child in content) Destroy(child.gameObject);
            itemTypeStart = itemTypeEnd = offset;
            float height = ((RectTransform)transform).sizeDelta.y;
            UpdateItems(new Bounds(new Vector3(0, -height / 2), new Vector3(0, height)), new Bounds(Vector3.zero, Vector3.zero));
        }

        GameObject NewItem(int row, bool atStart)
        {
            GameObject item = Instantiate(cellPrefab);
            item.transform.SetParent(content, false);
            if (atStart) item.transform.SetAsFirstSibling();
            item.SendMessage("ScrollCellIndex", row);
            return item;
        }

        protected float NewItemAtStart()
        {
            if (itemTypeStart <= 0) return 0;
            itemTypeStart--;
            return GetSize((RectTransform)NewItem(itemTypeStart, true).transform);
        }

        protected float NewItemAtEnd()
        {
            if (itemTypeEnd >= totalCount) return 0;
            itemTypeEnd++;
            return GetSize((RectTransform)NewItem(itemTypeEnd - 1, false).transform);
        }

        protected float DeleteItemAtStart()
        {
            if (content.childCount == 0) return 0;
            var item = (RectTransform)content.GetChild(0);
            float size = GetSize(item);
            Destroy(item.gameObject);
            itemTypeStart++;
            return size;
        }

        protected float DeleteItemAtEnd()
        {
            if (content.childCount == 0) return 0;
            var item = (RectTransform)content.GetChild(content.childCount - 1);
            float size = GetSize(item);
            Destroy(item.gameObject);
            itemTypeEnd--;
            return size;
        }
    }
}
