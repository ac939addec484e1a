/*
 * Base for window transitions. Play stores the end callback and hands the window to DoPlay, and
 * subclasses call ExcuteOnEnd when their animation is done.
 */
using System;

public class WindowTransformBase
{
    protected Action OnEnd;

    /// <summary>
    /// 播放过度
    /// </summary>
    /// <param name="win"></param>
    /// <param name="_OnEnd">完毕的回调</param>
    public void Play(Window win,Action _OnEnd)
    {
        // A null window returns before OnEnd is stored, so its callback never fires.
        if(win == null)
        {
            return;
        }
        // A single field holds the callback, so a second Play before the first ends replaces it.
        OnEnd = _OnEnd;
        DoPlay(win);
    }

    protected virtual void DoPlay(Window win)
    {
    }

    protected void ExcuteOnEnd()
    {
        UtilsEvent.Excute(OnEnd);
    }
}
