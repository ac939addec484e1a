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
            bar.value = curSecond / second;
        }

        if(txt != null)
        {
            var temp = (int)curSecond + 1;
            string str = null;
            switch (cutDownType)
            {
                case CutDownType.HHMMSS:
                    txt.text = UtilsTime.GetHHMMSSString(temp);
                    break;
                case CutDownType.MMSS:
                    txt.text = UtilsTime.GetMMSSString(temp);
                    break;
                default:
                    txt.text = "" + (int)(temp);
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
