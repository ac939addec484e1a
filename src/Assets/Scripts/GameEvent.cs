/*
 * A lazily created global holder of three Action hooks, for play, pause and return to main page.
 * Each Notify method invokes its hook only when one is set. Subscribers assign these hooks with
 * "=", so each hook carries one handler at a time and a later assignment replaces the earlier one.
 */
using System;
using UnityEngine;

public class GameEvent{
    static GameEvent _instance;
    public static GameEvent instance {
        get {
            // The instance is created on first access and reused for every later call.
            if (_instance == null) {
                _instance = new GameEvent();
            }
            return _instance;
        }
    }
    public Action OnPlayEvent;
    public Action OnPauseEvent;
    public Action OnMainPageEvent;

    public void NotifyPlay() {
        if (OnPlayEvent != null) {
            OnPlayEvent();
        }
    }
    public void NotifyPause() {
        if (OnPauseEvent != null) {
            OnPauseEvent();
        }
    }
    public void NotifyMainPage() {
        if (OnMainPageEvent != null) {
            OnMainPageEvent();
        }
    }
}
