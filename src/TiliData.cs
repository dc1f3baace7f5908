/// <summary>
/// 体力数据
/// </summary>
public class TiliData
{
    /// <summary>
    /// 当前拥有
    /// </summary>
    public int num;
    /// <summary>
    /// 恢复的上限
    /// </summary>
    public int max;
    /// <summary>
    /// 上一次的时间
    /// </summary>
    public long lastTime;
}
