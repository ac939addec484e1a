/*
 * Returns this object's FoodBase to the food pool collectTime seconds after each enable.
 */
using UnityEngine;
using ProtectedGirl;

public class DelayCollectFoodComponent : MonoBehaviour
{

    private CutDown cd;
    [Header("多少秒后回收食物")]
    public float collectTime = 5;

    void Awake()
    {
        cd = gameObject.MayComponent<CutDown>();
        cd.OnTimeEnd = (CutDown _cd)=>
        {
            FoodProductManager.inst.CollecteFood(base.gameObject.GetComponent<FoodBase>());
        };
    }

    void OnEnable()
    {
        // Restarting the countdown on every enable gives each reuse from the pool a fresh timer.
        cd.StartCutDown(collectTime);
    }
}
