/*
 * TaskList wraps a list of TaskItem and converts it to and from a JSON array. Each item carries a
 * need ID, a need count and a state that moves only forward: NotComplete, then CompleteNotAward,
 * then DoneAward.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class TaskList{
    public List<TaskItem> taskList = new List<TaskItem>();
    public void parseData(JSONArray array)
    {
        foreach (JSONClass item in array)
        {
            TaskItem taskItem = new TaskItem();
            taskItem.parseData(item);
            taskList.Add(taskItem);
        }
    }
    public JSONArray toJson()
    {
        JSONArray arr = new JSONArray();
        foreach (TaskItem item in taskList)
        {
            arr.Add(item.toJson());
        }
        return arr;
    }
}
public class TaskItem
{
    public string taskType = "";
    public int taskFinsinNum;
    public float taskNeedNum;
    public int taskNeedID;
    public string taskName;
    public enTaskState taskState = enTaskState.NotComplete;

    /// <summary>
    /// Only state, id and num are read here and written by toJson. taskType and taskName are not
    /// part of the saved form.
    /// </summary>
    public void parseData(JSONClass data){
        taskState = (enTaskState)data["state"].AsInt;
        taskNeedID = data["id"].AsInt;
        taskNeedNum = data["num"].AsInt;
    }

    public JSONClass toJson()
    {
        JSONClass plist = new JSONClass();
        plist["state"] = new JSONData((int)taskState);
        plist["id"] = new JSONData(taskNeedID);
        plist["num"] = new JSONData(taskNeedNum);
        return plist;
    }

    public void getFinshExtent(int num){
        if (taskState == enTaskState.NotComplete)
        {
            // Float division, because taskNeedNum is a float. With a need of 5, num 4 gives 0.8
            // and stays NotComplete, while num 5 gives 1 and completes. The call has no effect on
            // tasks past NotComplete.
            if (num / taskNeedNum >= 1)
            {
                taskState = enTaskState.CompleteNotAward;
            }
        }
    }

    public void getAward(){
        if (taskState == enTaskState.CompleteNotAward)
        {
            taskState = enTaskState.DoneAward;
        }
    }
}
