using UnityEngine;

/// <summary>
/// 类名：asyn管理模块
/// 使用方法：
///   <1>在初始化中调用Init初始化组件
/// </summary>
public class ThreadAsynManager : SingerMonoObject<ThreadAsynManager>
{
    /// <summary>
    /// Does nothing itself. The instance serves as a coroutine host; WindowTf_Move starts its tween
    /// coroutine on it.
    /// </summary>
    public void Init()
    {
    }
}
