/*
 * Non-virtualized item container: setting data pools every current child (deactivated, still
 * parented), then places one pooled or newly instantiated m_ItemRenderer copy per data entry under
 * this transform and passes each its data object and index through BaseItem.onUpdateInfo. No
 * position is assigned here, only parent and scale. Awake clears children placed in the editor and
 * replays data assigned before it ran.
 */
using UnityEngine;
using System.Collections.Generic;
using AppFrameWork;

namespace AppFrameWork
{
    public class UIGridView : EventEmitter
    {
        private List<RectTransform> m_PrefabPool = new List<RectTransform>();
        protected Transform m_myTransform;

        [SerializeField][Tooltip("用于显示每1个item数据的Prefab，Prefab的Components[0]上必须有onUpdateInfo函数，用于赋值要显示的数据")]
        private GameObject m_ItemRenderer;

        private List<object> m_aryData;
        public List<object> data { set { m_aryData = value; onReloadData(); } }

        protected virtual void Awake()
        {
            m_myTransform = base.transform;
            int num = m_myTransform.childCount;
            for (int i = 0; i < num; i++)
            {
                GameObject.Destroy(m_myTransform.GetChild(i).gameObject);
            }
            // Destroy only takes effect at the end of the frame, so DetachChildren empties
            // childCount now; otherwise onReloadData below would pool objects that are about to be
            // destroyed.
            m_myTransform.DetachChildren();
			if (m_aryData != null)
				this.onReloadData();
        }

        void onReloadData()
        {
            // Data assigned before Awake stops here; Awake replays it once m_myTransform is set.
            if (!m_myTransform) return;
            int num = m_myTransform.childCount;
            for (int i = 0; i < num; i++)
            {
                PoolDespawn(m_myTransform.GetChild(i) as RectTransform);
            }

            for (int i = 0; i < m_aryData.Count; i++)
            {
                RectTransform item = PoolSpawn();
                item.SetParent(m_myTransform);
                item.localScale = Vector3.one;
                item.GetComponent<BaseItem>().onUpdateInfo(m_aryData[i], i);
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
