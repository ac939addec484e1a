/*
 * Lists the sprite names for guide pages and keeps one shared flag, saved in PlayerPrefs, for
 * whether the guide is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideComponent : MonoBehaviour {
    [Header("引导的sp字符串")]
    public List<string> guideSpNames;

    /// <summary>
    /// -1 means not yet read; after that, 0 or 1 mirrors the stored value.
    /// </summary>
    private static int isGuide = -1;

    public static bool IsGuide {
        get {
            if (isGuide == -1) {
                // The key is prefixed with the product name, and a missing key reads as 0, that is
                // false.
                isGuide = PlayerPrefs.GetInt(Application.productName + "_isGuide", 0);
            }
            return isGuide == 1;
        }
        set {
            isGuide = value ? 1 : 0;
            PlayerPrefs.SetInt(Application.productName + "_isGuide", isGuide);
        }
    }
}
