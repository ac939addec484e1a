/*
 * Startup component for a game scene. Awake sets the frame rate and initializes each manager in a
 * fixed order, adding error catching and an FPS display in test mode, before the subclass's
 * DoInit. Update sends Escape (the back key) to the top window. OnApplicationPause saves each data
 * manager, and subclasses add their own work through DoSave.
 */
using Assets.FendeLinSDK;
using UnityEngine;

public class ProjectEntry : MonoBehaviour
{
    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void DoInit()
    {

    }

    /// <summary>
    /// 是否测试模式
    /// </summary>
    [Header("是否测试模式")]
    public bool IsTest;

    /// <summary>
    /// 保存
    /// </summary>
    protected virtual void DoSave()
    {
    }

    [Header("目标帧数")]
    public int TargetFrame = 60;

    [ContextMenu("清除缓存")]
    void ClearCache()
    {
        PlayerPrefs.DeleteAll();
    }

    void Awake()
    {
        Application.targetFrameRate = TargetFrame;
        SingerObject<ItemManager>.inst.Init();
        SingerObject<SkinManager>.inst.Init();
        SingerObject<TaskManager>.inst.Init();
        SingerObject<MoneyManager>.inst.Init();
        // ThreadAsynManager is set up before UIManager, because window transitions start their
        // coroutines on it.
        SingerMonoObject<ThreadAsynManager>.inst.Init();
        SingerObject<UIManager>.inst.Init();
        SingerObject<LoginManager>.inst.Init();
        // false keeps the effect and music switches separate.
        SingerMonoObject<SoundManager>.inst.Init(false);
        PurchaseManager.inst.Init(true);
        SingerObject<ShakeManager>.inst.Init();
        if (IsTest)
        {
            SingerMonoObject<ErrorCatch>.inst.Init();
            // In test mode, the ShowFPS instance is only fetched, not configured.
            var fps = SingerMonoObject<ShowFPS>.inst;
        }
        DoInit();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            var tp = SingerObject<WindowManager>.inst.topWindow;
            if (tp != null)
            {
                tp.DoPauseKey();
            }
        }
    }

    private void OnApplicationPause(bool flag)
    {
        // Saving runs only when the app pauses, not when it resumes.
        if (flag)
        {
            Save();
        }
    }

    void Save()
    {
        SingerObject<ItemManager>.inst.Save();
        SingerObject<SkinManager>.inst.Save();
        SingerObject<TaskManager>.inst.Save();
        SingerObject<MoneyManager>.inst.Save();
        DoSave();
    }

}
