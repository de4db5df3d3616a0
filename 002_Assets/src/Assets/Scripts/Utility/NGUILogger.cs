using UnityEngine;

/// <summary>
/// 日志工具
/// </summary>
public class NGUILogger
{
    /// <summary>
    /// 打印日志
    /// </summary>
    /// <param name="objs"></param>
    public static void Log(params object[] objs)
    {
        // Returns at once, so every Log call is discarded, though callers still build the argument
        // array.
        return;
    }
}
