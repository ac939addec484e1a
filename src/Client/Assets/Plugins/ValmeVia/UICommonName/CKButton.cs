/*
 * Adds click handling to an NGUI object when the component wakes. A click first plays a sound
 * effect, if enabled, and then raises OnClick with the button's GameObject. The sound still obeys
 * SoundManager's effect switch, because PlaySe checks it.
 */
using UnityEngine;
using System;

public class CKButton:MonoBehaviour
{
    /// <summary>
    /// 是否有点击音效
    /// </summary>
    [Header("是否有点击音效")]
    public bool hasClickSe = true;
    [Header("hasClickSe为true才有效")]
    public AudioClip ac;
    [Header("hasClickSe为true且ac为空时才有效")]
    public SoundClassify.SeType seType;
    public Action<GameObject> OnClick;

    void Awake()
    {
        UtilsNGUI.SetOnClick(this.gameObject, delegate (GameObject go) {
            if (hasClickSe)
            {
                // An assigned clip takes priority over seType; seType is used only when ac is
                // empty.
                if (ac != null)
                {
                    SingerMonoObject<SoundManager>.inst.PlaySe(ac);
                }
                else
                {
                    SingerMonoObject<SoundManager>.inst.PlaySe(seType);
                }
            }
            // OnClick is raised whether or not a sound played.
            UtilsEvent.Excute(OnClick, this.gameObject);
        });
    }

}
