/// <summary>
/// バナー位置.
/// </summary>
public enum iAdGravity
{
    /// <summary>
    /// TOP is 0, so a zero-initialised value places the banner at the top.
    /// </summary>
    TOP= 0, // 上
    BOTTOM, // 下
}
