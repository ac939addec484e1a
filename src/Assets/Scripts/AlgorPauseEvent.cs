/*
 * A GameObject that persists across scene loads and turns a string key into callbacks: "1" fires
 * OnClickMenuEvent and "2" fires OnClickResumeEvent. Unset callbacks and any other key are
 * ignored. The delegates are plain fields, so whoever assigns them last replaces the earlier
 * handler.
 */
using System;
using UnityEngine;

public class AlgorPauseEvent : MonoBehaviour
{
    public Action OnClickMenuEvent;
    public Action OnClickResumeEvent;
    private void Awake() {
        DontDestroyOnLoad(gameObject);
    }
    private void BtnEvent(string key) {
        switch (key) {
            case "1":
                if(OnClickMenuEvent != null) {
                    OnClickMenuEvent();
                }
                break;
            case "2":
                if(OnClickResumeEvent != null) {
                    OnClickResumeEvent();
                }
                break;
        }
        
    }
    
}
