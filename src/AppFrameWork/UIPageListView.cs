/*
 * Paged list on top of UIPageView: setting data pools every current page, sizes content to one
 * view width per entry, and places one pooled or new m_ItemRenderer per entry, refilling m_posList
 * with each page's normalized scroll position for the inherited drag snapping. Every page is
 * created at once; the pool only reuses objects across reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AppFrameWork;

namespace AppFrameWork
{
    public class UIPageListView : UIPageView
    {
        private List<RectTransform> m_PrefabPool = new List<RectTransform>();

        [SerializeField][Tooltip("用于显示每1个item数据的Prefab，Prefab的Components[0]上必须有onUpdateInfo函数，用于赋值要显示的数据")]
        protected GameObject m_ItemRenderer;

        private List<object> m_objectListData;

        public List<object> data { set { m_objectListData = value; onReloadData(); } }

        private void onReloadData()
        {
            int num = m_ScrollView.content.childCount;
            for (int i = 0; i < num; i++)
            {
                PoolDespawn(m_ScrollView.content.GetChild(i) as RectTransform);
            }
            RectTransform viewRect = GetComponent<RectTransform>();

			float itemWidth = m_ItemRenderer.GetComponent<RectTransform>().rect.width;

			// One view width per entry; content keeps its current height.
			float viewWidth = m_objectListData.Count * viewRect.rect.width;
			m_ScrollView.content.sizeDelta = new Vector2 (viewWidth, m_ScrollView.content.sizeDelta.y);

			// 只有一页时内容不比视图宽，按一页的宽度算，免得除以零
			float scrollRectWidth = Mathf.Max(m_ScrollView.content.rect.width - viewRect.rect.width, viewRect.rect.width);
			// One page's share of the scrollable range: view 300 and 4 pages give content 1200,
			// scrollable 900, so 300 / 900 = 1/3.
			m_fPageWith = viewRect.rect.width / scrollRectWidth;
			m_posList.Clear();
			for (int i = 0; i < m_objectListData.Count; i++) {
				// Page i sits at i × item width over the scrollable width: item width 300 and
				// scrollable 900 put page 2 at 0.667.
				m_posList.Add(itemWidth*i / scrollRectWidth);
				RectTransform item = PoolSpawn();
				item.transform.SetParent(m_ScrollView.content);
				item.localScale = Vector3.one;
				// x turns the normalized position back into pixels plus half a view width; y is
				// half a view height down.
				item.localPosition = new Vector3(m_posList[i] * scrollRectWidth + viewRect.rect.width/2, -viewRect.rect.height/2,0);
				item.GetComponent<BaseItem>().onUpdateInfo(m_objectListData[i], i);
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
    }
}
