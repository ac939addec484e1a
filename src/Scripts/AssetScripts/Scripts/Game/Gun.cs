/*
 * Emits food. StartShoot decides by chance whether this gun fires at all, then arms the delay,
 * cooldown and shot count. DoFixedUpdate waits out the delay, fires one food per cd interval until
 * times shots are used, and then calls StopShoot, which returns the gun to the "gun" pool. Load
 * copies a GunBase entry onto the gun, and GetNewGun takes a gun from the pool and binds it to a
 * game.
 */
using UnityEngine;


using ProtectedGirl;

public class Gun : GameElement
{
    [Header("发射概率")]
    public int shootRate;
    [Header("延迟发射")]
    public float delay;
    [Header("发射CD")]
    public float cd;
    [Header("发射次数")]
    public int times;

    [Header("食物ID")]
    public int foodId;

    [Header("发射力度")]
    public int force;

    [Header("角度")]
    public float rotation;

    public float delayMove;
    public int moveX;
    public float moveXSpeed;

    private ProtectedGame pGame;//如果null，说明是单机复活游戏
    bool isShootting;
    float _cd;
    float _delay;
    int _times;
    Vector2 _force;
    /// <summary>
    /// For example, with delay 1, cd 0.5 and times 3, shots land at 1 s, 1.5 s and 2 s, and
    /// StopShoot runs at 2.5 s. A step that uses up the delay or cooldown returns without firing.
    /// </summary>
    protected override void DoFixedUpdate()
    {
        if (isShootting == false)
            return;
        if (_delay > 0)
        {
            _delay -= Time.fixedDeltaTime;
            return;
        }
        if (_cd > 0)
        {
            _cd -= Time.fixedDeltaTime;
            return;
        }
        if (_times > 0)
        {
            _times --;
            Shoot();
        }
        else
        {
            StopShoot();
        }
        _cd = cd;
    }

    public void StopShoot()
    {
        isShootting = false;
        //开启star时候会把其加入对象池，结束战斗的时候收回食物
        //手动再收一次，防止键值变化之后，对象池无法回收
        SingerMonoObject<GameObjectPoolManager>.inst.ReturnGameObjectPool(gameObject, "gun");
    }

    public void StartShoot()
    {
        // A shootRate of 100 or more always fires. Otherwise rate is drawn from 0 to 99 and the
        // gun fires only when it is below shootRate, so 30 gives 30%.
        if (shootRate < 100)
        {
            int rate = Random.Range(0, 100);
            if (pGame != null && foodId > 3)//>3是BUFF类食物，可随难度提高增大发射概率
            {
                // The threshold grows with level. With curLvl 3, incLaunchPro 10 and shootRate 30,
                // firing needs rate - 20 < 30, which is rate < 50, so 50%.
                if (rate - (pGame.curLvl - 1) * ProtectedEntry.gameSetting.incLaunchPro >= shootRate)
                {
                    return;
                }
            }
            else
            {
                if (rate >= shootRate)
                {
                    return;
                }
            }
        }
        // Food id 3 is not fired while the girl is at full health.
        if (foodId == 3 && pGame != null && pGame.girl.hp == pGame.girl.maxHp)
        {
            return;
        }
        isShootting = true;
        // The cooldown starts at zero, so the first shot fires as soon as the delay ends.
        _cd = 0;
        _delay = delay;
        _times = times;
    }

    float ang;
    void Shoot()
    {
        FoodBase food = FoodProductManager.inst.GetFood(foodId);
        food.transform.localPosition = transform.localPosition;
        // Converts degrees to radians to aim the force. For example, rotation 90 with force 200
        // pushes (0,200).
        ang = (rotation / 180) * Mathf.PI;
        _force.x = force * Mathf.Cos( ang);
        _force.y = force * Mathf.Sin( ang);
        food.rbody.AddForce(_force);

        // Pooled food may carry a DelayMoveComponent from an earlier shot. It is re-initialised
        // when this gun moves sideways and disabled otherwise.
        if (moveX != 0)
        {
            if (food.moveComponent == null)
            {
                food.moveComponent = food.gameObject.MayComponent<ProtectedGirl.DelayMoveComponent>();
            }
            food.moveComponent.enabled = true;
            food.moveComponent.Init(delayMove, moveX, moveXSpeed);
        }
        else
        {
            if (food.moveComponent != null)
            {
                food.moveComponent.enabled = false;
            }
        }
    }
	
    public void Load(GunBase baseData){
        if (baseData == null)
            return;
		delay = baseData.delay;
        cd = baseData.cd;
        shootRate = baseData.shootRate;
        times = baseData.times;
        foodId = baseData.foodId;
        force = baseData.force;
        // The rotation both turns the gun's transform and sets the firing direction used by Shoot.
        transform.localEulerAngles = new Vector3(0, 0, baseData.rotation);
        rotation = baseData.rotation;
        transform.localPosition = new Vector3(baseData.x, baseData.y, 0);

        //延迟移动
        delayMove = baseData.delayMove;
        moveX = baseData.moveX;
        moveXSpeed = baseData.moveXSpeed;
    }
	
    /// <summary>
    /// One template GameObject holding a Gun is created on first use and shared as the pool source
    /// under the key "gun".
    /// </summary>
    static GameObject sources;
    public static Gun GetNewGun(int foodId,GameObject parent,CKGame _game){
        if (sources == null)
        {
            sources = new GameObject("gun");
            sources.AddComponent<Gun>();
        }
        GameObject obj = SingerMonoObject<GameObjectPoolManager>.inst.GetGameObjectFromPool(sources, "gun");
        obj.name = "gun_" + foodId;
        obj.transform.SetParent(parent.transform);
        obj.transform.localScale = Vector3.one;
        var gun = obj.GetComponent<Gun>();
        if (gun == null)
        {
            gun = obj.AddComponent<Gun>();
        }

        gun.game = _game;
        gun.pGame = (ProtectedGame)gun.game;

        return gun;
    }
}
