/*
 * Base component for one displayed entry: the list, grid and page views call onUpdateInfo with an
 * entry's data object and its position, and the list view also stores the entry's line number in
 * sign.
 */
using UnityEngine;

namespace AppFrameWork
{
    public class BaseItem : MonoBehaviour
    {
        protected object m_curData;
        /// <summary>
        /// Stays -1 until onUpdateInfo first runs; UIListView.onUpdateData skips items whose index
        /// is outside the current data.
        /// </summary>
        protected int m_curIndex = -1;
        public int CurIndex{
            get{
                return m_curIndex;
            }
        }
        protected int m_nSign;

        public int sign
        {
            get { return m_nSign; }
            set { m_nSign = value; }
        }

        public virtual void onUpdateInfo(object data = null, int index = 0)
        {
            this.m_curData = data;
            m_curIndex = index;
        }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }
    }
}
