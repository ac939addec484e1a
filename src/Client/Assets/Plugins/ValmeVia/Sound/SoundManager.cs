/*
 * Plays sound effects and looping background music from one GameObject, with on/off switches saved
 * in PlayerPrefs under keys built from Application.productName. Init must run before any effect
 * plays, because it creates the effect list, reads both switches and sets up the music
 * AudioSource. Effects go through PlaySe, which reuses an idle AudioSource or adds a new one.
 * Music goes through PlayBgm, which remembers the last requested type so that switching music back
 * on can restart it. When IsOneToggle is true, the effect switch also drives the music.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : SingerMonoObject<SoundManager>
{
    /// <summary>
    /// 是否只有一个开关控制
    /// </summary>
    public bool IsOneToggle = false;

    /// <summary>
    /// 是否打开音效
    /// </summary>
    private bool isOpenSe;

    /// <summary>
    /// 是否打开背景音乐
    /// </summary>
    private bool isOpenBGM;

    /// <summary>
    /// 是否打开音效
    /// </summary>
    public bool IsOpenSe
    {
        get
        {
            return isOpenSe;
        }
        set
        {
            isOpenSe = value;
            PlayerPrefs.SetInt(Application.productName + "_IsOpenSe", value ? 1 : 0);
            // The effect switch touches the music only in one-switch mode; otherwise the music is
            // left playing or stopped as it was.
            if(IsOneToggle)
            {
                if(value == false)
                {
                    StopBgm();
                }
                else
                {
                    PlayBgmPrev();
                }
            }
        }
    }

    /// <summary>
    /// 是否打开背景音乐
    /// </summary>
    public bool IsOpenBGM
    {
        get
        {
            if(IsOneToggle)
            {
                return IsOpenSe;
            }
            return isOpenBGM;
        }
        set
        {
            if(IsOneToggle)
            {
                IsOpenSe = value;
                return;
            }
            isOpenBGM = value;
            PlayerPrefs.SetInt(Application.productName + "_IsOpenBGM", value ? 1 : 0);
            if (value == false)
            {
                StopBgm();
            }
            else
            {
                PlayBgmPrev();
            }
        }
    }

    /// <summary>
    /// 专门管理背景音乐的组件
    /// </summary>
    private AudioSource bgm;

    /// <summary>
    /// 专门管理音效的组件
    /// </summary>
    private List<AudioSource> ses;

    public void Init(bool isOneToggle = false)
    {
        ses = new List<AudioSource>();
        IsOneToggle = isOneToggle;
        // A missing key reads as 1, so both sounds are on at the first run.
        isOpenSe = PlayerPrefs.GetInt(Application.productName + "_IsOpenSe", 1) == 1;
        isOpenBGM = PlayerPrefs.GetInt(Application.productName + "_IsOpenBGM", 1) == 1;
        // The music source loops, so its clip repeats until StopBgm or another PlayBgm call.
        bgm =UtilsGameObject.MayComponent<AudioSource>(gameObject);
        bgm.loop = true;
        DontDestroyOnLoad(gameObject);
    }

    private SoundClassify.BGMType _type;

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="type">音乐类型</param>
    public void PlaySe(SoundClassify.SeType type)
    {
        AudioClip ac = SoundClassify.GetSe(type);

        PlaySe(ac);
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="ac">AudioClip</param>
    public void PlaySe(AudioClip ac)
    {
        if (IsOpenSe == false)
        {
            return;
        }
        AudioSource se;
        // Effect sources are never removed, so the list grows to the largest number of effects
        // heard at once; the first idle source in list order is reused.
        for(int i = 0;i < ses.Count;i ++)
        {
            se = ses[i];
            if(se.isPlaying == false)
            {
                se.clip = ac;
                se.Play();
                return;
            }
        }

        se = gameObject.AddComponent<AudioSource>();
        se.clip = ac;
        ses.Add(se);
        ses[ses.Count - 1].Play();
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="type">音乐类型</param>
    public void PlayBgm(SoundClassify.BGMType type = SoundClassify.BGMType.BGM1)
    {
        // The type is stored before the switch check, so PlayBgmPrev, which runs when music is
        // switched back on, plays the last requested track even if it was asked for while music
        // was off.
        _type = type;
        if (IsOpenBGM == false)
        {
            return;
        }
        AudioClip ac = SoundClassify.GetBGM(type);

            if (ac != null && bgm != null)
            {
                bgm.clip = ac;
                bgm.Play();
            }
    }

    private void PlayBgmPrev()
    {
        PlayBgm(_type);
    }

    /// <summary>
    /// 停止播放背景音乐
    /// </summary>
    public void StopBgm()
    {
        // bgm is null until Init has run, so a switch change before Init does nothing here.
        if(bgm != null)
        bgm.Stop();
    }

}
