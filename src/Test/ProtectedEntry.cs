/*
 * Entry point. On init it stores itself and the first game setting row and loads the saved levels;
 * on Start it plays the first BGM and opens the main page; on save it writes the levels.
 */
using UnityEngine;
using UtilsDLL;

public class ProtectedEntry : ProjectEntry {
    public static GameSetting gameSetting;
    public static ProtectedEntry inst;

    protected override void DoInit() {
        inst = this;
        // Knight and ProtectedGame read gameSetting statically, so the table needs at least one
        // row before they run.
        gameSetting = GameSettingList.inst.list[0];
        SingerObject<LevelManager>.inst.Init();
    }

    private void Start() {
        SingerMonoObject<SoundManager>.inst.PlayBgm(SoundClassify.BGMType.BGM1);
        Page_Main.inst.Show();
    }

    protected override void DoSave() {
        SingerObject<LevelManager>.inst.Save();
    }
}
