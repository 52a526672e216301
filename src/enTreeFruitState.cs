//摇钱树水果状态
public enum enTreeFruitState
{
    /// <summary>
    /// Numbered one to three, so the zero default names no state.
    /// </summary>
    None = 1,                 //未生成
    Min = 2,                  //小
    Max = 3,                  //大（可摘取）
}
