/*
 * Virtualized scrolling list on a ScrollRect: only the lines in the viewport plus a margin get
 * item instances, recycled through an inactive pool as the content moves. Setting data sizes
 * content to fit every entry, resets the scroll position and visible range, pools all children and
 * runs one Update pass. Each frame Update derives the first visible line from the content offset,
 * spawns items for newly exposed lines and pools those that left. m_nElement items share one line
 * across the scroll direction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AppFrameWork;

namespace AppFrameWork
{
    public class UIListView : EventEmitter
    {
        private List<RectTransform> m_PrefabPool = new List<RectTransform>();
        private ScrollRect m_ScrollView;
        /// <summary>
        /// Window size in items, not lines: lines fitting the viewport plus two, times m_nElement,
        /// set in Start.
        /// </summary>
        private int m_nPoolSize;

        [SerializeField][Tooltip("用于显示每1个item数据的Prefab，Prefab的Components[0]上必须有onUpdateInfo函数，用于赋值要显示的数据")]
        private GameObject m_ItemRenderer;
        /// <summary>
        /// Lines currently shown as (first, last); (-1,-1) means none, so the next pass builds the
        /// whole window.
        /// </summary>
        private Vector2 m_dispRange;
        [SerializeField]
        private int m_nOffsetSize;
        private float m_nViewHeight;
        private float m_nViewWidth;
        [SerializeField]
        private int m_nElement = 1;
		private bool m_isLoading;
        private List<object> m_aryData;

        public List<object> data { set { m_aryData = value; onReloadData(); } }

        protected virtual void Awake()
        {
            m_ScrollView = GetComponent<ScrollRect>();
            int num = m_ScrollView.content.childCount;
            for (int i = 0; i < num; i++)
            {
                // Children placed in the editor are deactivated and pooled so they are reused as
                // items.
                PoolDespawn(m_ScrollView.content.GetChild(i) as RectTransform);
            }
            m_dispRange = new Vector2(-1, -1);
            m_nElement = Mathf.Max(m_nElement, 1);
            m_isLoading = false;
        }

        void Start()
        {
            Rect viewRect = GetComponent<RectTransform>().rect;
            Rect itemRect = m_ItemRenderer.GetComponent<RectTransform>().rect;
            m_nViewHeight = viewRect.height;
            m_nViewWidth = viewRect.width;
            if (m_ScrollView.horizontal)
            {
                // Example: a 600-wide view with 200-wide items gives ceil(3 + 2) = 5 columns,
                // times m_nElement 2 = 10 items; the two extra lines cover partly visible lines at
                // both edges.
                m_nPoolSize = Mathf.Max(Mathf.CeilToInt(viewRect.width / itemRect.width + 2) * m_nElement, m_nPoolSize);
            }
            else
            {
                m_nPoolSize = Mathf.Max(Mathf.CeilToInt(viewRect.height / itemRect.height + 2) * m_nElement, m_nPoolSize);
            }
        }

        private RectTransform PoolSpawn()
        {
            if (m_PrefabPool.Count > 0)
            {
                RectTransform item = m_PrefabPool[0];
                item.gameObject.SetActive(true);

                m_PrefabPool.RemoveAt(0);
                return item;
            }
            else
            {
                RectTransform item = Instantiate(m_ItemRenderer).transform as RectTransform;
                item.gameObject.SetActive(true);
                return item;
            }
        }

        private void PoolDespawn(RectTransform instance)
        {
            instance.gameObject.SetActive(false);
            if (!m_PrefabPool.Contains(instance))
            {
                m_PrefabPool.Add(instance);
            }
        }

        private void onReloadData()
        {
            if (!m_ScrollView) return;
            Rect itemRect = m_ItemRenderer.GetComponent<RectTransform>().rect;
            if (m_ScrollView.horizontal)
            {
                // One item length per line: 7 entries with m_nElement 3 give ceil(7/3) = 3 lines,
                // so 3 item widths plus m_nOffsetSize pixels.
                float viewWidth = itemRect.width * Mathf.CeilToInt(m_aryData.Count * 1f / m_nElement) + m_nOffsetSize;
                m_ScrollView.content.sizeDelta = new Vector2(viewWidth, 0);
                m_ScrollView.content.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                float viewHeight = itemRect.height * Mathf.CeilToInt(m_aryData.Count * 1f / m_nElement) + m_nOffsetSize;
                m_ScrollView.content.sizeDelta = new Vector2(0, viewHeight);

                m_ScrollView.content.localPosition = new Vector3(0, 0, 0);
            }
            m_dispRange = new Vector2(-1, -1);
            int num = m_ScrollView.content.childCount;
            for (int i = 0; i < num; i++)
            {
                PoolDespawn(m_ScrollView.content.GetChild(i) as RectTransform);
            }
            m_isLoading = false;
            Update();
        }
		
		
        /// <summary>
        /// Re-pushes data to every child by its stored CurIndex without moving or respawning
        /// anything, so it reflects changed entry contents but not insertions or removals; pooled
        /// children are refreshed too.
        /// </summary>
        public void onUpdateData()
        {
            int num = m_ScrollView.content.childCount;
            for (int i = 0; i < num; i++)
            {
                BaseItem item = m_ScrollView.content.GetChild(i).GetComponent<BaseItem>();
                if(item.CurIndex >= 0 && item.CurIndex < m_aryData.Count)
                {
                    item.onUpdateInfo(m_aryData[item.CurIndex], item.CurIndex);
                }
            }
        }

        void Update()
        {
            if (m_aryData == null) return;
            if (m_ScrollView.horizontal)
            {
                onHorizontalView();
            }
            else
            {
                onVerticalView();
            }
        }

        void onHorizontalView()
        {
            Rect itemRect = m_ItemRenderer.GetComponent<RectTransform>().rect;
            // Scrolling right moves content left, so the first column is -x / item width: x = -450
            // with 200-wide items gives floor(2.25) = 2, clamped to 0 on overscroll.
            int left = Mathf.Max(0, Mathf.FloorToInt(-(m_ScrollView.content.localPosition.x) / itemRect.width));
            // Capped by window size and by the last data column: left 2, pool 10, m_nElement 2 and
            // 7 entries give min(2 + 5 - 1, 4 - 1) = 3.
            int right = Mathf.Min(left + m_nPoolSize / m_nElement - 1, Mathf.CeilToInt(m_aryData.Count * 1f / m_nElement) - 1);
            if (left != (int)m_dispRange.x || right != (int)m_dispRange.y)
            {
                // Only lines not already shown are spawned: scrolling back fills left up to the
                // old first line minus one, otherwise the old last line plus one up to right. Old
                // (2,6) and new (3,7) spawn column 7 only; with range (-1,-1), start = max(left,
                // 0) = left, so the whole window is spawned.
                int start = left < m_dispRange.x ? left : Mathf.Max(left, ((int)(m_dispRange.y) + 1));
                int end = left < m_dispRange.x ? Mathf.Min(right, ((int)(m_dispRange.x) - 1)) : right;
                // When nothing new is exposed (old (2,6), new (2,5)), it returns before pooling
                // and m_dispRange keeps its old value.
                if (start > end) return;
                int num = m_ScrollView.content.childCount;
                for (int i = 0; i < num; i++)
                {
                    BaseItem item = m_ScrollView.content.GetChild(i).GetComponent<BaseItem>();
                    // Items pooled by this loop get sign -1, so later passes skip them.
                    if (item.sign >= 0)
                    {
                        if (item.sign < left || item.sign > right)
                        {
                            item.sign = -1;
                            PoolDespawn(m_ScrollView.content.GetChild(i) as RectTransform);
                        }
                    }
                }
                Rect contentRect = m_ScrollView.content.GetComponent<RectTransform>().rect;
                float startX = -contentRect.width / 2f;
                // Row j's center: view height 300 and 3 rows give startY = -50 + 150 = 100, then 0
                // and -100.
                float startY = -(m_nViewHeight / m_nElement) / 2f + m_nViewHeight / 2f;
                for (int i = start; i <= end; i++)
                {
                    for (int j = 0; j < m_nElement; j++)
                    {
                        if(i * m_nElement + j < m_aryData.Count)
                        {
                            RectTransform item = PoolSpawn();
                            item.SetParent(m_ScrollView.content);
                            item.anchoredPosition = new Vector2(startX + itemRect.width * i + itemRect.width / 2, startY - m_nViewHeight / m_nElement * j);
                            item.localScale = Vector3.one;
                            BaseItem baseItem = item.GetComponent<BaseItem>();
                            // sign holds the line, not the data index, for the range check above.
                            baseItem.sign = i;
                            baseItem.onUpdateInfo(m_aryData[i * m_nElement + j], i * m_nElement + j);
                        }
                    }
                }
                m_dispRange.x = left;
                m_dispRange.y = right;
            }
        }

        void onVerticalView()
        {
            Rect itemRect = m_ItemRenderer.GetComponent<RectTransform>().rect;
            // Scrolling down moves content up, so the first row is y / item height: y = 130 with
            // 50-high rows gives floor(2.6) = 2.
            int top = Mathf.Max(0, Mathf.FloorToInt((m_ScrollView.content.localPosition.y) / itemRect.height));
            int bottom = Mathf.Min(top + m_nPoolSize / m_nElement - 1, Mathf.CeilToInt(m_aryData.Count * 1f / m_nElement) - 1);
            if (top != (int)m_dispRange.x || bottom != (int)m_dispRange.y)
            {
                int start = top < m_dispRange.x ? top : Mathf.Max(top, ((int)(m_dispRange.y) + 1));
                int end = top < m_dispRange.x ? Mathf.Min(bottom, ((int)(m_dispRange.x) - 1)) : bottom;
                if (start > end) return;
                int num = m_ScrollView.content.childCount;
                for (int i = 0; i < num; i++)
                {
                    BaseItem item = m_ScrollView.content.GetChild(i).GetComponent<BaseItem>();
                    if (item.sign >= 0)
                    {
                        if (item.sign < top || item.sign > bottom)
                        {
                            item.sign = -1;
                            PoolDespawn(m_ScrollView.content.GetChild(i) as RectTransform);
                        }
                    }
                }
                Rect contentRect = m_ScrollView.content.GetComponent<RectTransform>().rect;
                // Width 400 and 2 columns give startX = 100 - 200 = -100, so columns sit at -100
                // and 100.
                float startX = m_nViewWidth / m_nElement / 2 - m_nViewWidth / 2;
                float startY = contentRect.height / 2;
                for (int i = end; i >= start; i--)
                {
                    for (int j = m_nElement - 1; j >= 0; j--)
                    {
                        if(i * m_nElement + j < m_aryData.Count)
                        {
                            RectTransform item = PoolSpawn();
                            item.SetParent(m_ScrollView.content);
                            item.name = "item_" + (i * m_nElement + j);
                            // Later siblings render above earlier ones; a fresh build or rows
                            // exposed while scrolling up go last, rows appended while scrolling
                            // down go first.
                            if (top < m_dispRange.x || m_dispRange.x == -1)
                            {
                                item.SetAsLastSibling();
                            }
                            else
                            {
                                item.SetAsFirstSibling();
                            }
                            // Content height 1000 and 50-high rows put row 0's center at 500 - 0 -
                            // 25 = 475.
                            item.anchoredPosition = new Vector2(startX + m_nViewWidth / m_nElement * j, startY - itemRect.height * i - itemRect.height / 2);
                            item.localScale = Vector3.one;
                            BaseItem baseItem = item.GetComponent<BaseItem>();
                            baseItem.sign = i;
                            baseItem.onUpdateInfo(m_aryData[i * m_nElement + j], i * m_nElement + j);
                        }
                    }
                }
                m_dispRange.x = top;
                m_dispRange.y = bottom;
            }
        }
    }
}
