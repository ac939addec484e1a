/*
 * Updates a progress bar and a text label each time the countdown changes. The bar shows curSecond
 * as a share of second. The label shows the remaining time rounded up to whole seconds, in the
 * chosen format.
 */
using UnityEngine;


public class CutDownBar : CutDown
{
    public UIProgressBar bar;
    public UILabel txt;
    public CutDownType cutDownType;
    protected override void DoTimeChange()
    {
        if(bar != null)
        {
            // For example, with second 10 and curSecond 4.3, the bar shows 0.43.
            bar.value = curSecond / second;
        }

        if(txt != null)
        {
            // The cast truncates and one is added, so 4.3 shows 5 and any value between 0 and 1
            // shows 1.
            var sec = (int)curSecond + 1;
            switch (cutDownType)
            {
                case CutDownType.HHMMSS:
                    txt.text = UtilsTime.GetHHMMSSString(sec);
                    break;
                case CutDownType.MMSS:
                    txt.text = UtilsTime.GetMMSSString(sec);
                    break;
                // Second and any other value show the plain number of seconds.
                default:
                    txt.text = "" + sec;
                    break;
            }
        }
    }

    public enum CutDownType
    {
        Second, // ss
        MMSS, // mm:ss
        HHMMSS // hh:mm:ss
    }
}
