//游戏状态
public enum enGameState
{
    /// <summary>
    /// Starts at one, so default(enGameState), zero, names no state.
    /// </summary>
    GAME_STATE_NONE = 1, //空状态，游戏会回到该状态
    GAME_GAME_REDAY = 2, //游戏准备
    GAME_STATE_RUN = 3,//游戏中
    GAME_STATE_PAUSE = 4, //暂停
    GAME_STATE_END = 5, //结束
}
