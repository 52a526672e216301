/*
 * Shows one task panel whose kind is chosen by a type string: main, fruit, tree, turntable, video
 * or upgrade. onUpdateNode stores the type and runs the matching routine, which asks TaskManager
 * for the current task and passes onUpdateView a callback that writes the unfinished-task text.
 * onUpdateView switches the done and undone nodes by task state and runs the callback only for
 * unfinished tasks. Claiming a reward re-runs the same type so the next task appears.
 */
using AppFrameWork;
using SimpleJSON;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class TaskNode : MonoBehaviour
{

    [SerializeField]
    private GameObject m_undoneNode;
    [SerializeField]
    private Button m_undoneBtn;
    [SerializeField]
    private Text m_undoneContent;
    [SerializeField]
    private GameObject m_doneNode;
    [SerializeField]
    private Button m_doneBtn;
    [SerializeField]
    private Text m_doneContnet;

    private TaskItem m_taskItem;
    /// <summary>
    /// Kept so that getAward can refresh the panel with the same task type.
    /// </summary>
    private string m_taskType;

    // Start is called before the first frame update
    void Start()
    {
        m_doneBtn.onClick.AddListener(getAward);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void onUpdateNode(string type)
    {
        m_taskType = type;
        switch(m_taskType)
        {
            case "main": onUpdateMainTask(); break;
            case "fruit": onUpdateFruitTask(); break;
            case "tree": onUpdateTreeTask(); break;
            case "turn": onUpdateTurnTask(); break;
            case "video": onUpdateVideoTask(); break;
            case "levelUp": onUpdateLevelUpTask(); break;
            // Any unknown type string falls back to the main task.
            default: onUpdateMainTask(); break;
        }
    }

    private void onUpdateMainTask()
    {
        m_taskItem = TaskManager.Instance.checkMainTask();

        onUpdateView(() => {
            JSONNode tableData = App.GlobalTable.getTableData("StaticFruit", m_taskItem.taskNeedID);
            if (tableData == null)
            {
                Debug.LogError("Error Table => StaticFruit" + m_taskItem.taskNeedID + " Is Not Have");
                return;
            }
            m_undoneContent.text = new StringBuilder()
                .Append((string)tableData["doc"])
                .Append(GameData.Instance.BagData[m_taskItem.taskNeedID - 1].Number)
                .Append("/")
                .Append(m_taskItem.taskNeedNum)
                .ToString();

        });
    }

    private void onUpdateFruitTask()
    {
        m_taskItem = TaskManager.Instance.checkFruitTask();
        onUpdateView(() => {
            JSONNode tableData = App.GlobalTable.getTableData("StaticFruit", m_taskItem.taskNeedID);
            if (tableData == null)
            {
                Debug.LogError("Error Table => StaticFruit" + m_taskItem.taskNeedID + " Is Not Have");
                return;
            }
            m_undoneContent.text = new StringBuilder().Append("解锁")
            .Append((string)tableData["doc"])
                .Append(" 0/1")
                .ToString();
        });
    }

    private void onUpdateTreeTask()
    {
        m_taskItem = TaskManager.Instance.checkTreeTask();
        onUpdateView(() => {
            m_undoneContent.text = new StringBuilder().Append("解锁")
            .Append(m_taskItem.taskNeedID)
                .Append("级果树")
                .ToString();
        });
    }

    private void onUpdateTurnTask()
    {
        m_taskItem = TaskManager.Instance.checkTurnTask();
        onUpdateView(() => {
            m_undoneContent.text = new StringBuilder().Append("玩")
            .Append(GameData.Instance.EverydayTurnCount)
                .Append("/")
                .Append(m_taskItem.taskNeedNum)
                .Append("次大转盘")
                .ToString();
        });
    }

    private void onUpdateVideoTask()
    {
        m_taskItem = TaskManager.Instance.checkVideoTask();
        onUpdateView(() => {
            m_undoneContent.text = new StringBuilder().Append("看")
                .Append(GameData.Instance.EverydayVideoCount)
                .Append("/")
                .Append(m_taskItem.taskNeedNum)
                .Append("次视频")
                .ToString();
        });
    }

    private void onUpdateLevelUpTask()
    {
        m_taskItem = TaskManager.Instance.checkLevelUpTask();
        onUpdateView(() => {
            m_undoneContent.text = new StringBuilder().Append("升级")
                .Append(GameData.Instance.EverydayTreeLevelUpCount)
                .Append("/")
                .Append(m_taskItem.taskNeedNum)
                .Append("次果树")
                .ToString();
        });
    }

    // set element
    private void onUpdateView(System.Action callback)
    {
        // have not task
        if(m_taskItem == null)
        {
             // With no task left the node states are not changed; an UPDATE_TASK broadcast is
             // raised instead for other listeners to handle.
             App.UIManager.emit(EventConst.UPDATE_TASK);
            return;
        }

        // active element
        m_undoneNode.SetActive(m_taskItem.taskState == enTaskState.NotComplete);
        // Only the node matching the state is active; any other state hides both.
        m_doneNode.SetActive(m_taskItem.taskState == enTaskState.CompleteNotAward);

        // callback
        if (m_taskItem.taskState == enTaskState.CompleteNotAward)
        {
            // The reward text is derived, not read from the task: a coefficient of 2 shows "+30".
            m_doneContnet.text = "+" + GameData.Instance.OnlineCoefficient * 15;
        }
        else if (m_taskItem.taskState == enTaskState.NotComplete)
        {
            // The text callback runs only for unfinished tasks, so its table lookups are skipped
            // otherwise.
            callback();
        }
    }

    private void getAward() {
        App.Music.playButtonAudio("button");
        // The task is marked claimed first and GameData pays the reward after; the refresh then
        // shows the next task or raises UPDATE_TASK.
        m_taskItem.getAward();
        GameData.Instance.getTaskAward();
        onUpdateNode(m_taskType);
    }
}
