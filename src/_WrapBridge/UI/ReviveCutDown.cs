/*
 * Six-second revive countdown that mirrors the label's number in the bread sprite; Update expects
 * cutdown.text to parse as an integer.
 */
using UnityEngine;

public class ReviveCutDown : CutDownBar {
    public static ReviveCutDown inst;
    public UISprite bread;
    public UILabel cutdown;

    public int num;
    void Awake()
    {
        inst = this;
    }

    void OnEnable()
    {
        num = 6;
        StartCutDown(6f, false);
        UtilsNGUI.SetSprite(bread, "6");
    }
    void Update()
    {
        if (int.Parse(cutdown.text) < num)
        {
            num--;
            UtilsNGUI.SetSprite(bread, cutdown.text);
        }
    }
}
