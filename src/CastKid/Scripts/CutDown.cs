/*
 * A countdown timer that ticks in DoFixedUpdate, the per-step hook it overrides from GameElement.
 * StartCutDown sets the duration and starts the count. Each fixed step calls DoTimeChange for
 * subclasses and then subtracts fixedDeltaTime. When the time runs out, the timer either restarts
 * (loop) or stops, and in both cases it invokes OnTimeEnd with itself. Stop and Continue pause and
 * resume the count without resetting it.
 */
using UnityEngine;
using System;
public class CutDown : GameElement {
    public Action<CutDown> OnTimeEnd;
    protected float second;
    protected float curSecond;
    public bool isLoop;
    /// <summary>
    /// The timer starts stopped, so nothing ticks until StartCutDown is called.
    /// </summary>
    protected bool isStop = true;

    public void StartCutDown(float _second, bool _isLoop = false) {
        isLoop = _isLoop;
        second = _second;
        curSecond = _second;
        isStop = false;
    }
    /// <summary>
    /// 停止计时
    /// </summary>
    public void Stop() {
        isStop = true;
    }
    /// <summary>
    /// 继续计时
    /// </summary>
    public void Continue() {
        // After a non-looping timer has ended, curSecond is already at or below 0, so continuing
        // only stops it again on the next step without firing OnTimeEnd.
        isStop = false;
    }
    protected override void DoFixedUpdate() {
        if (isStop)
            return;
        // A zero or negative duration stops the timer without firing OnTimeEnd.
        if (curSecond <= 0) {
            isStop = true;
            return;
        }
        // DoTimeChange runs before the subtraction, so subclasses see the time left before this
        // step.
        DoTimeChange();
        curSecond -= Time.fixedDeltaTime;
        if (curSecond <= 0) {
            if (isLoop) {
                // Looping resets to the full duration and discards any overshoot. For example, a
                // 1-second timer with 0.02-second steps fires about every 50 steps.
                curSecond = second;
            } else {
                isStop = true;
            }
            UtilsEvent.Excute(OnTimeEnd, this);
        }
    }
    /// <summary>
    /// 时间发生变化回调
    /// </summary>
    protected virtual void DoTimeChange() {

    }
}
