/*
 * Drives one row of the daily task list, picking the video, turntable or tree-upgrade task
 * according to the serialized item type. onUpdateItem asks TaskManager for the current task of
 * that type, switches the three buttons through onUpdateNode, then writes the task text and a
 * progress fraction from the daily counters in GameData. Claiming a reward refreshes the row
 * through onUpdateItem again, so the next task of the same type shows at once. Pressing the do
 * button either plays a reward ad, which broadcasts UPDATE_TASK on success, or closes the daily
 * task window so the player can go and act.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using AppFrameWork;

public class DailyTaskItem : MonoBehaviour
{
    [SerializeField]
    private ItemType m_itemType = ItemType.video;
    [SerializeField]
    private Text m_content;
    [SerializeField]
    private Slider m_progressBar;
    [SerializeField]
    private Button m_doneBtn;
    [SerializeField]
    private Button m_doBtn;
    [SerializeField]
    private Button m_drawBtn;

    /// <summary>
    /// Current task for this row, or null once every task of the type has been claimed; replaced on
    /// each onUpdateItem.
    /// </summary>
    private TaskItem m_taskItem;
    // Start is called before the first frame update
    void Start()
    {
        // Start runs once per component, so each listener is added a single time however often the
        // row is refreshed.
        m_doBtn.onClick.AddListener(onDo);
        m_drawBtn.onClick.AddListener(onDrawTaskAward);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void onUpdateItem()
    {
        // None is the only type rejected here; any other value that matches no branch below leaves
        // the row unchanged.
        if (m_itemType == ItemType.None)
        {
            Debug.LogError("类型错误");
            return;
        }
        if(m_itemType == ItemType.video)
        {
             m_taskItem = TaskManager.Instance.checkVideoTask();
             // onUpdateNode runs before the null check so that, when every task is claimed, the
             // row still switches to the done button before returning.
             onUpdateNode();
             if (m_taskItem == null)
                 return;
             m_content.text = new StringBuilder().Append("看").Append(m_taskItem.taskNeedNum).Append("次视频").ToString();
             // Casting to float keeps the fraction: 2 videos watched against a need of 5 gives
             // 0.4, where integer division would give 0.
             m_progressBar.value = (float)GameData.Instance.EverydayVideoCount / m_taskItem.taskNeedNum;
        } else if (m_itemType == ItemType.turn)
        {
            m_taskItem = TaskManager.Instance.checkTurnTask();
            onUpdateNode();
            if (m_taskItem == null)
                return;
            m_content.text = new StringBuilder().Append("玩").Append(m_taskItem.taskNeedNum).Append("次大转盘").ToString();
            m_progressBar.value = (float)GameData.Instance.EverydayTurnCount / m_taskItem.taskNeedNum;
        } else if (m_itemType == ItemType.tree)
        {
            m_taskItem = TaskManager.Instance.checkLevelUpTask();
            onUpdateNode();
            if (m_taskItem == null)
                return;
            m_content.text = new StringBuilder().Append("升级").Append(m_taskItem.taskNeedNum).Append("次果树").ToString();
            Debug.Log(GameData.Instance.EverydayTreeLevelUpCount);
            Debug.Log(m_taskItem.taskNeedNum);
            Debug.Log(GameData.Instance.EverydayTreeLevelUpCount / m_taskItem.taskNeedNum);
            m_progressBar.value = (float)GameData.Instance.EverydayTreeLevelUpCount / m_taskItem.taskNeedNum;
        }
    }

    private void onUpdateNode()
    {
        //状态为null 已全部领取
        if (m_taskItem == null)
        {
            m_doneBtn.gameObject.SetActive(true);
            m_doBtn.gameObject.SetActive(false);
            m_drawBtn.gameObject.SetActive(false);
            return;
        }

        m_doneBtn.gameObject.SetActive(false);
        // The do and draw buttons follow the task state, so at most one of them is visible; any
        // other state hides both.
        m_doBtn.gameObject.SetActive(m_taskItem.taskState == enTaskState.NotComplete);
        m_drawBtn.gameObject.SetActive(m_taskItem.taskState == enTaskState.CompleteNotAward);
    }

    /// <summary>
    /// The draw button is only shown while a task is in CompleteNotAward, which keeps m_taskItem
    /// non-null here.
    /// </summary>
    private void onDrawTaskAward() {
        App.Music.playButtonAudio("button");
        m_taskItem.getAward();
        GameData.Instance.getTaskAward();
        // Re-querying after the claim moves the row on to the next task of this type, or to the
        // done state if none is left.
        onUpdateItem();
    }

    private void onDo()
    {
        App.Music.playButtonAudio("button");
        if (m_itemType == ItemType.video)
        {
            // The row is not refreshed here; a successful ad only broadcasts UPDATE_TASK and
            // leaves the refresh to its listeners.
            platformMgr.Instance.onShowRewardAd((bool error, JSONObject data) => {
                if (!error)
                {
                    App.UIManager.emit(EventConst.UPDATE_TASK);
                }
                    

            }, "DailyTaskView", "DailyTaskVideo");
            
        }
        else if (m_itemType == ItemType.turn)
        {
            // The daily task window is closed before the turntable opens, and the turntable is
            // refreshed right after showWindow returns it.
            App.UIManager.getWindow(enWinID.WI_DailyTaskView).closeCallback();
             App.UIManager.showWindow(enWinID.WI_TurnView).onUpdateView();


        }
        else if (m_itemType == ItemType.tree)
        {
            App.UIManager.getWindow(enWinID.WI_DailyTaskView).closeCallback();

        }
        
    }
}
