using dralaria;
using UnityEngine;
public class SoundClassify 
{
    /// <summary>
    /// 音效池
    /// </summary>
    string[] seNames = { "按键", "消除" };
    /// <summary>
    /// SE 类型 对应的 音效路径
    /// </summary>
    public enum SeType {
        /// <summary>
        /// 点击音效1
        /// </summary>
        Click1 = 0,
        /// <summary>
        /// 点击音效2
        /// </summary>
        Click2 = 1,
        /// <summary>
        /// 成功
        /// </summary>
        Revive = 2,
        /// <summary>
        /// 击打
        /// </summary>
        Hit = 3,
        /// <summary>
        /// 获得BUFF
        /// </summary>
        Buff = 4,
        /// <summary>
        /// 死亡
        /// </summary>
        Dead = 5,
        /// <summary>
        /// 获得金币
        /// </summary>
        Money = 6,
        /// <summary>
        /// 吃喝
        /// </summary>
        HitFood = 7,
        /// <summary>
        /// 升级
        /// </summary>
        Level=8,
        /// <summary>
        /// 签到
        /// </summary>
        Sign = 9,

    }
    public enum BGMType {
        BGM1 = 0,
        BGM2 =1
    }
    /// <summary>
    /// The path is "sound/" plus the enum's integer, e.g. SeType.Hit loads "sound/3".
    /// </summary>
    public static AudioClip GetSe(SoundClassify.SeType seType) {
        return SingerObject<AssetsManager>.inst.Load<AudioClip>("sound/" + (int)seType, false);
    }

    /// <summary>
    /// BGMType.BGM2 loads "sound/bgm1".
    /// </summary>
    public static AudioClip GetBGM(SoundClassify.BGMType bgmType) {
        return SingerObject<AssetsManager>.inst.Load<AudioClip>("sound/bgm" + (int)bgmType, false);
    }
}
