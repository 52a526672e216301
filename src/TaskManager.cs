/*
 * Keeps six task lists (main, fruit unlock, tree unlock and three daily ones) and stores them
 * together under the "TaskData" key. onInitTaskList restores them from storage or, when nothing is
 * stored, builds them through saveTaskData. saveTaskData draws on the StaticOrchardDemand table
 * and the GameConst tiers. Each check method updates task states from GameData counters and
 * returns the task to show next, or null when a list is fully claimed. State changes stay in
 * memory until saveTaskData writes them back.
 */
using UnityEngine;
using SimpleJSON;
using AppFrameWork;

public class TaskManager : MonoBehaviour
{
    private static TaskManager _instance;
    public static TaskManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Finds the scene's component on first access, so a TaskManager must exist in the
                // scene.
                _instance = FindObjectOfType<TaskManager>();
            }
            return _instance;
        }
    }
    #region 任务
    private TaskList MainList = new TaskList();             //主线任务
    private TaskList UnlockFruitList = new TaskList();      //解锁种子
    private TaskList UnlockTreeList = new TaskList();       //解锁树
    private TaskList EveryDayTurnList = new TaskList();    //每日转盘
    private TaskList EveryDayVideoList = new TaskList();    //每日视频
    private TaskList EveryDayLevelUpList = new TaskList();  //每日升级
    #endregion

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region 任务栏
    //初始化，同步
    public void onInitTaskList()
    {
        // If the StaticFruit table is not loaded, the lists are neither restored nor built.
        if(App.GlobalTable.getTable("StaticFruit") == null){
            Debug.LogError("Error Table => StaticFruit Is Not Have");
            return;
        }
        JSONClass dic = LocalStorage.getItem("TaskData");
        // parseData appends to the lists, so the stored lists are restored only into empty ones.
        if (dic != null && MainList.taskList.Count == 0)
        {
            //记录主任务
            MainList.parseData(dic["MainList"].AsArray);
            //解锁种子任务
            UnlockFruitList.parseData(dic["UnlockFruit"].AsArray);
            //解锁树任务
            UnlockTreeList.parseData(dic["UnlockTree"].AsArray);
            //每日转盘任务
            EveryDayTurnList.parseData(dic["EveryDayTurn"].AsArray);
            //每日视频任务
            EveryDayVideoList.parseData(dic["EveryDayVideo"].AsArray);
            //每日升级任务
            EveryDayLevelUpList.parseData(dic["EveryDayLevelUp"].AsArray);
        }
        else
        {
            // With nothing stored, saveTaskData fills the empty lists with defaults and writes
            // them, so the first run starts from fresh tasks.
            saveTaskData();
        }
    }

    //保存
    public void saveTaskData()
    {
        JSONClass dic = new JSONClass();
        //主线任务
        JSONNode taskData = App.GlobalTable.getTable("StaticOrchardDemand");
        // If the table is missing, the method returns before anything is written, so the stored
        // task data is left unchanged.
        if (taskData == null)
        {
            Debug.LogError("Error Table => StaticOrchardDemand Is Not Have");
            return;
        }
        
        // Each list is built only while empty. Later saves keep the existing items and just write
        // their current states, so progress is not reset.
        if(MainList.taskList.Count == 0){
        // Table rows are read from index 1, so row 0 is skipped. Each entry in a row becomes one
        // main task that needs num of fruit fruitID, in table order.
        for (int i = 1; i < taskData.Count; i++)
        {
            JSONNode cTable = taskData[i];
            for (int j = 0; j < cTable.Count; j++)
            {
                TaskItem item = new TaskItem();
                item.taskState = enTaskState.NotComplete;
                item.taskNeedID = cTable[j]["fruitID"].AsInt;
                item.taskNeedNum = cTable[j]["num"].AsInt;
                MainList.taskList.Add(item);
            }
        }
        }
        dic.Add("MainList", MainList.toJson());

        //解锁种子
        if(UnlockFruitList.taskList.Count == 0){
            // Eleven fruit tasks with ID and need both set to i + 2, so the IDs run from 2 to 12.
            for (int i = 0; i < 11; i++)
            {
                TaskItem item = new TaskItem();
                item.taskState = enTaskState.NotComplete;
                item.taskNeedID = i + 2;
                item.taskNeedNum = i + 2;
                UnlockFruitList.taskList.Add(item);
            }
        }
        dic.Add("UnlockFruit", UnlockFruitList.toJson());
        
        //解锁树
        if(UnlockTreeList.taskList.Count == 0){
            // Three tree tasks with ID and need both set to i + 3, so the IDs run from 3 to 5.
            for (int i = 0; i < 3; i++)
            {
                TaskItem item = new TaskItem();
                item.taskState = enTaskState.NotComplete;
                item.taskNeedID = i + 3;
                item.taskNeedNum = i + 3;
                UnlockTreeList.taskList.Add(item);
            }
        }
        dic.Add("UnlockTree", UnlockTreeList.toJson());

        //每日转盘
        if(EveryDayTurnList.taskList.Count == 0){
            // Daily tasks leave taskNeedID at 0, and each one's need comes from one GameConst
            // tier. The three daily lists follow the same pattern.
            foreach (var num in GameConst.EverydayTurnCount)
            {
                TaskItem item = new TaskItem();
                item.taskState = enTaskState.NotComplete;
                item.taskNeedNum = num;
                EveryDayTurnList.taskList.Add(item);
            }
        }
        dic.Add("EveryDayTurn", EveryDayTurnList.toJson());

        //每日视频
        if(EveryDayVideoList.taskList.Count == 0){
            foreach (var num in GameConst.EverydayVideoCount)
            {
                TaskItem item = new TaskItem();
                item.taskState = enTaskState.NotComplete;
                item.taskNeedNum = num;
                EveryDayVideoList.taskList.Add(item);
            }
        }
        dic.Add("EveryDayVideo", EveryDayVideoList.toJson());

        //每日升级
        if(EveryDayLevelUpList.taskList.Count == 0){
            foreach (var num in GameConst.EverydayTreeLevelUpCount)
            {
                TaskItem item = new TaskItem();
                item.taskState = enTaskState.NotComplete;
                item.taskNeedNum = num;
                EveryDayLevelUpList.taskList.Add(item);
            }
        }
        dic.Add("EveryDayLevelUp", EveryDayLevelUpList.toJson());

        // All six lists are written together in one stored object.
        LocalStorage.setItem("TaskData", dic);
    }


    /*************检查所有的任务*************/
    /**
     * 1.主线任务的完成度检查
     */
    public TaskItem checkMainTask()
    {
        // A blank item with taskNeedID 0 means nothing has been chosen yet. If every task is
        // claimed, this blank item is returned rather than null.
        TaskItem result = new TaskItem();
        foreach (TaskItem item in MainList.taskList)
        {
            // taskNeedID is a 1-based bag position, so every main task needs an ID of at least 1.
            int haveNum = GameData.Instance.BagData[item.taskNeedID - 1].Number;
            item.getFinshExtent(haveNum);
            // The first completed but unclaimed task wins at once. Otherwise the first NotComplete
            // task is kept, and claimed tasks are skipped. Example: with B (fruit 2, need 10, 4
            // held) followed by C (fruit 4, need 1, 2 held), B is kept first, then C completes and
            // is returned.
            if (item.taskState == enTaskState.CompleteNotAward)
            {
                result = item;
                break;
            }
            else if (item.taskState == enTaskState.NotComplete)
            {
                if (result.taskNeedID == 0)
                {
                    result = item;
                }
            }
        }
        return result;
    }

    /**
     * 2.解锁种子任务
     */
    public TaskItem checkFruitTask()
    {
        int finshCount = 0;
        TaskItem taskResult = new TaskItem();
        // Bag entry i pairs with fruit task i - 1; for example, bag entry 1 goes with task 0,
        // which needs 2. BagData may therefore hold at most 12 entries.
        for (int i = 1; i < GameData.Instance.BagData.Count; i++)
        {
            BagItemData bagItem = GameData.Instance.BagData[i];
            TaskItem taskItem = UnlockFruitList.taskList[i - 1];
            if (bagItem.Unlock)
            {
                if (taskItem.taskState == enTaskState.DoneAward)
                {
                    finshCount++;
                    continue;
                }
                else
                {
                    // Completion is judged from the item's ID, not its count. An ItemID of 2
                    // against a need of 2 gives 2 / 2 = 1, so the task completes.
                    taskItem.getFinshExtent(bagItem.ItemID);
                    taskResult = taskItem;
                    break;
                }
            }
            // The first locked item's task is kept as a fallback. A later unlocked, unclaimed task
            // replaces it through the break above.
            if (taskResult.taskNeedID == 0)
            {
                taskResult = taskItem;
            }
        }

        // 11 matches the number of fruit tasks saveTaskData builds, so null means all of them are
        // claimed.
        if (finshCount == 11)
        {
            return null;
        }
        else
        {
            return taskResult;
        }
    }

    /**
     * 3.解锁树任务
     */
    public TaskItem checkTreeTask()
    {
        int finshCount = 0;
        TaskItem taskResult = new TaskItem();
        // Trees 3 to 5 pair with the three tree tasks, which need IDs 3 to 5.
        for (int i = 0; i < 3; i++)
        {
            OrchardTreeData treeItem = GameData.Instance.OrchardDataList[i + 3];
            TaskItem taskItem = UnlockTreeList.taskList[i];
            // A false locked flag means the tree is open, as onUnlockTree sets it.
            if (!treeItem.locked)
            {
                if (taskItem.taskState == enTaskState.DoneAward)
                {
                    finshCount++;
                    continue;
                }
                else
                {
                    taskItem.getFinshExtent(treeItem.ItemID);
                    taskResult = taskItem;
                    break;
                }
            }
            if (taskResult.taskNeedID == 0)
            {
                taskResult = taskItem;
            }
        }
        if (finshCount == 3)
        {
            return null;
        }
        else
        {
            return taskResult;
        }
    }

    /**
     * 4.每日访问任务
     */
    public TaskItem checkTurnTask()
    {
        int finshCount = 0;
        TaskItem taskResult = new TaskItem();
        // Only the items up to the first unclaimed one are updated. Example: with tiers 3, 5, 10,
        // a turn count of 5 and tier 3 claimed, tier 5 becomes CompleteNotAward and is returned,
        // while tier 10 is not checked.
        foreach (TaskItem item in EveryDayTurnList.taskList)
        {
            item.getFinshExtent(GameData.Instance.EverydayTurnCount);
            if (item.taskState == enTaskState.DoneAward)
            {
                finshCount++;
                continue;
            }
            taskResult = item;
            break;
        }
        // An empty list also yields null, because both counts are 0.
        if(finshCount == EveryDayTurnList.taskList.Count){
            return null;
        } else {
            return taskResult;
        }
    }

    /**
     * 5.每日视频任务
     */
    public TaskItem checkVideoTask()
    {
        int finshCount = 0;
        TaskItem taskResult = new TaskItem();
        foreach (TaskItem item in EveryDayVideoList.taskList)
        {
            // Same walk as checkTurnTask, driven by the daily video count.
            item.getFinshExtent(GameData.Instance.EverydayVideoCount);
            if (item.taskState == enTaskState.DoneAward)
            {
                finshCount++;
                continue;
            }
            taskResult = item;
            break;
        }
        if(finshCount == EveryDayVideoList.taskList.Count){
            return null;
        } else {
            return taskResult;
        }
    }

    /**
     * 6.每日升级次数
     */
    public TaskItem checkLevelUpTask()
    {
        int finshCount = 0;
        TaskItem taskResult = new TaskItem();
        foreach (TaskItem item in EveryDayLevelUpList.taskList)
        {
            // Same walk, driven by the daily tree level-up count.
            item.getFinshExtent(GameData.Instance.EverydayTreeLevelUpCount);
            if (item.taskState == enTaskState.DoneAward)
            {
                finshCount++;
                continue;
            }
            taskResult = item;
            break;
        }
        if(finshCount == EveryDayLevelUpList.taskList.Count){
            return null;
        } else {
            return taskResult;
        }
    }
    #endregion
}
