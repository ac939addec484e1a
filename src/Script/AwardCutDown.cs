/*
 * A countdown bar for a reward cooldown. Play flags isCD and starts a 600-second countdown, and
 * each time change refreshes the bar fill and every label in the format picked by cutDownType.
 */
using System.Collections.Generic;
using UnityEngine;

public class AwardCutDown : CutDownBar {

    /// <summary>
    /// Set in Awake to the most recently awoken instance.
    /// </summary>
    public static AwardCutDown inst;
    public bool isCD;
    public List<UILabel> txtList;

    void Awake() {
        inst = this;
    }

    void Start() {
        isCD = false;
    }

    void Update() {

    }

    public void Play() {
        isCD = true;
        StartCutDown(600);
    }

    protected override void DoTimeChange() {
        if (bar != null) {
            bar.value = curSecond / second;
        }
        if (txtList != null) {
            // Shows the current second counting up from the remainder, so 59.4 seconds left reads
            // as 60.
            int sec = (int) curSecond + 1;
            switch (cutDownType) {
                case CutDownType.HHMMSS:
                    for (int i = 0; i < txtList.Count; i++) {
                        txtList[i].text = UtilsDLL.UtilsTime.GetHHMMSSString(sec);
                    }
                    break;
                case CutDownType.MMSS:
                    for (int i = 0; i < txtList.Count; i++) {
                        txtList[i].text = UtilsDLL.UtilsTime.GetMMSSString(sec);
                    }
                    break;
                default:
                    for (int i = 0; i < txtList.Count; i++) {
                        txtList[i].text = ""+sec;
                    }
                    break;
            }
        }
    }
}
