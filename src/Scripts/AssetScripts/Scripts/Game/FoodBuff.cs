using UnityEngine;
using ProtectedGirl;

using App;
using SylaviaUnityPlugin;

public class FoodBuff : FoodDynamic
{
    public enum BuffType{
        ReplayHp,Protected,Money
    }
    public BuffType buffType;

    /// <summary>
    /// The piece is returned to the pool and its effect played before the game check. A missing
    /// game therefore still removes the food but applies nothing.
    /// </summary>
    public void UseBuff(){
        BeCollecte();
        PlayDestroyEff();
        if (game == null)
        {
            Debug.LogError("丢失游戏实例");
            return;
        }
        switch (buffType)
        {
            // The sound still plays when there is no girl to heal.
            case BuffType.ReplayHp:
                var girl = cGame.girl;
                if (girl != null)
                {
                    girl.ReplayHp();
                }
                SingerObject<SoundManagerExtends>.inst.PlaySound(string.Empty + (int)SoundClassify.SeType.Buff, 1f);
                break;
            case BuffType.Protected:
                cGame.buffManager.AddBuff(buffType);
                SingerObject<SoundManagerExtends>.inst.PlaySound(string.Empty + (int)SoundClassify.SeType.Buff, 1f);
                break;
            case BuffType.Money:
                // For money pickups, hurt is used as the amount shown by the tween.
                GameWindow.inst.PlayMoneyTween(transform.localPosition, hurt);
                SingerObject<SoundManagerExtends>.inst.PlaySound(string.Empty + (int)SoundClassify.SeType.Money, 1f);
                break;
        }
        
    }
}
