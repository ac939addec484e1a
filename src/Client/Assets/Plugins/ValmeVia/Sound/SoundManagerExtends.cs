/*
 * Plays short sounds through a Java sound object on Android, reached through Unity's
 * AndroidJavaObject bridge. Construction builds the bridge at once. ReloadSound loads a named
 * sound a single time and keeps the returned id in a dictionary keyed by name. PlaySound looks up
 * that id, so a name must be loaded before it can be played.
 */
using Assets.FendeLinSDK;
using System.Collections.Generic;
using UnityEngine;

public class SoundManagerExtends:SingerObject<SoundManagerExtends>
{

    //使用java的音频播放器需要的变量
    AndroidJavaClass unityActivityClass;
    AndroidJavaObject activityObj;
    AndroidJavaObject soundObj;

    //记录音频Id的字典
    private Dictionary<string, int> dic;

    public SoundManagerExtends()
    {
        // The Java objects are created at construction, not on first use.
        Init();
    }

    //播放指定ID的声音
    void playSound(int soundId, float volume)
    {
        soundObj.Call("playSound", soundId, volume);
    }

    //加载音频
    int loadSound(string soundName)
    {
        return soundObj.Call<int>("loadSound", soundName);
    }

    /**卸载指定ID的声音
    * @param  soundId  声音ID
    */

    void unloadSound(int soundId)
    {
        soundObj.Call("unloadSound", soundId);
    }

    //初始化
    void Init()
    {
        unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The sound object needs the current activity, read from UnityPlayer's static field.
        activityObj = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
        soundObj = new AndroidJavaObject("com.garrabex.unityplugin.CKSoundManager", 5, activityObj);
        dic = new Dictionary<string, int>();
    }

    /// <summary>
    /// 加载音频
    /// </summary>
    /// <param name="soundName">名字</param>
    public void ReloadSound(string soundName)
    {
        //如果已经包含了指定的音频，不重新加载
        if (dic.ContainsKey(soundName))
        {
            return;
        }

        //加载音频
        int id = loadSound(soundName + ".mp3");

        //如果没找到指定音频，输入错误日志
        if (id == -1)
        {
            Debug.LogError("找不到对应音频,soundName="+soundName);
            return;
        }

        //记录音频
        dic[soundName] = id;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="soundName">名字</param>
    /// <param name="vol">音量</param>
    public void PlaySound(string soundName, float vol = 1)
    {
        // Playing a name that was never loaded only logs an error.
        if (dic.ContainsKey(soundName))
        {
            this.playSound(dic[soundName], vol);
        }
        else
        {
            Debug.LogError("找不到对应音频,soundName=" + soundName);
        }
    }




}
