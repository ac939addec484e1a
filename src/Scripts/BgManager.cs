/*
 * Scrolls two copies of the same background down at speed times speedRate units per second.
 * Whichever copy falls a full height below zero moves to sit one height above the other, so the
 * two tile endlessly. Reset restacks the copies and shows the first name, and ChangeBg steps
 * through bgNames cyclically.
 */
using UnityEngine;

//两张背景循环向下滚动
public class BgManager : MonoBehaviour
{
    public UISprite bg;
    public UISprite bg2;
    [Header("背景图名")]
    public string[] bgNames;
    [Header("背景高度")]
    public float height = 960;
    [Header("速度与每秒位移比例")]
    public float speedRate = 100;

    float speed;
    int curBg;

    public void Reset()
    {
        curBg = 0;
        bg.transform.localPosition = Vector3.zero;
        bg2.transform.localPosition = new Vector3(0, height, 0);
        ShowBg();
    }

    public void ChangeSpeed(float _speed)
    {
        speed = _speed;
    }

    public void ChangeBg()
    {
        curBg = (curBg + 1) % bgNames.Length;
        ShowBg();
    }

    void ShowBg()
    {
        UtilsNGUI.SetSprite(bg, bgNames[curBg]);
        UtilsNGUI.SetSprite(bg2, bgNames[curBg]);
    }

    void Update()
    {
        var d = new Vector3(0, speed * speedRate * Time.deltaTime, 0);
        bg.transform.localPosition -= d;
        bg2.transform.localPosition -= d;
        Wrap(bg, bg2);
        Wrap(bg2, bg);
    }

    void Wrap(UISprite a, UISprite b)
    {
        // With height 960, once a reaches -960 it is placed at b's y plus 960, directly above b.
        if (a.transform.localPosition.y <= -height)
        {
            a.transform.localPosition = b.transform.localPosition + new Vector3(0, height, 0);
        }
    }
}
