/*
 * Horizontal paging for a ScrollRect: Awake lays existing content children one view width apart
 * and records each page's normalized scroll position in m_posList. Ending a drag picks a target
 * page from how far the normalized position moved, then Update eases horizontalNormalizedPosition
 * toward it until the eased time reaches one. OnPageChanged fires only when the page index
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using AppFrameWork;

namespace AppFrameWork
{
    public class UIPageView : MonoBehaviour,IBeginDragHandler,IEndDragHandler
    {
        protected ScrollRect m_ScrollView;
        protected float m_targethorizontal;
        protected bool m_isDrag;
        protected int m_currentPageIndex;
        /// <summary>
        /// Normalized scroll position of each page, 0 for the first; UIPageListView refills it on
        /// reload.
        /// </summary>
        protected List<float> m_posList = new List<float>();
        protected bool m_stopMove = true;

        [SerializeField]
        protected float m_smooting = 1f;
        [SerializeField]
        protected float m_sensitivity = 0.3f;
        [SerializeField]
        public Action<int> OnPageChanged;

        protected float m_startTime;
        protected float m_startDragHorizontal;
        /// <summary>
        /// One page as a fraction of the scrollable width, turning a normalized drag distance into
        /// pages.
        /// </summary>
        protected float m_fPageWith;

        protected virtual void Awake()
        {
            m_ScrollView = this.transform.GetComponent<ScrollRect>();
            if(m_ScrollView.content.childCount > 0)
            {
                Rect viewRect = this.GetComponent<RectTransform>().rect;
                float viewWidth = m_ScrollView.content.childCount * viewRect.width;
                m_ScrollView.content.sizeDelta = new Vector2(viewWidth, 0);

                // 只有一页时内容不比视图宽，按一页的宽度算，免得除以零
                float scrollRectWidth = Mathf.Max(m_ScrollView.content.rect.width - viewRect.width, viewRect.width);
                m_fPageWith = viewRect.width / scrollRectWidth;
                for (int i = 0; i < m_ScrollView.content.childCount; i++)
                {
                    m_posList.Add((viewRect.width*i) / scrollRectWidth);

                    Vector3 itemPos = m_ScrollView.content.GetChild(i).localPosition;
                    m_ScrollView.content.GetChild(i).localPosition = new Vector3(m_posList[i] * scrollRectWidth + viewRect.width/2, itemPos.y, itemPos.z);
                    m_ScrollView.content.GetChild(i).gameObject.SetActive(true);
                }
            }
        }

        void Update()
        {
            if (!m_isDrag && !m_stopMove)
            {
                m_startTime += Time.deltaTime;
                // pos grows by m_smooting per second and each frame lerps that fraction of the
                // remaining gap, so with m_smooting 1 it lands exactly on the target after one
                // second.
                float pos = m_startTime * m_smooting;
                m_ScrollView.horizontalNormalizedPosition = Mathf.Lerp(m_ScrollView.horizontalNormalizedPosition, m_targethorizontal, pos);

                if (pos >= 1)
                {
                    m_stopMove = true;
                }
            }
        }

        private void setPageIndex(int index)
        {
            if (m_currentPageIndex != index)
            {
                m_currentPageIndex = index;
                if (OnPageChanged!=null)
                {
                    OnPageChanged(index);
                }
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            m_isDrag = true;
            // Baseline for the page count computed in OnEndDrag.
            m_startDragHorizontal = m_ScrollView.horizontalNormalizedPosition;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Clamping ignores overscroll past either end before measuring the drag.
            float pos = Mathf.Max(Mathf.Min(m_ScrollView.horizontalNormalizedPosition, 1), 0) - m_startDragHorizontal;

            // A zero drag counts as backwards, but pageNum is then 0, so the index does not move.
            int dragPageNum = pos > 0 ? 1 : -1;

            // With pages a third of the range apart, a drag of 0.4 is 1.2 pages; 0.2 does not
            // exceed m_sensitivity 0.3, so one page, while 0.45 (1.35 pages) moves two.
            float pageNum = Mathf.Abs(pos / m_fPageWith);
            int pageNumInt = Mathf.FloorToInt(pageNum);

            if (pageNum - pageNumInt > m_sensitivity)
            {
                ++pageNumInt;
            }

            int targetPageIndex = Mathf.Max(Mathf.Min(m_currentPageIndex+pageNumInt*dragPageNum, m_posList.Count - 1), 0);

            setPageIndex(targetPageIndex);
            m_targethorizontal = m_posList[targetPageIndex];
            m_isDrag = false;
            // Resetting the eased time and clearing m_stopMove hands the motion to Update.
            m_startTime = 0;
            m_stopMove = false;
        }

        public int getCurrentPageIndex()
        {
            return m_currentPageIndex;
        }

        public void setCurrentPageIndex(int index)
        {
            if (index >= 0 && index < m_posList.Count)
            {
                // Jumps at once without easing; out-of-range indices are ignored.
                m_ScrollView.horizontalNormalizedPosition = m_posList[index];
                setPageIndex(index);
            }
        }

        public void scrollToPage(int index, float timeInSecond)
        {

        }

        public int getPagesCount()
        {
            // 回收到池里的页仍是 content 的子节点，只数在用的页
            return m_posList.Count;
        }

        public BaseItem getPages(int index)
        {
            return m_ScrollView.content.GetChild(index).GetComponent<BaseItem>();
        }
    }
}
