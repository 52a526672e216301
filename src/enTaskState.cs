//任务状态 
public enum enTaskState
{
    /// <summary>
    /// Starts at one; zero, the default, matches no named state.
    /// </summary>
    NotComplete = 1,            //未完成
    CompleteNotAward = 2,       //完成并未领取
    DoneAward = 3,              //完成已领取奖励
}
