/*
 * Base class for pooled food pieces; the existing comment says it covers both exhaust and food.
 * Init resets a piece each time it is handed out, and OnInit runs only on the first call. Every
 * fixed step returns the piece to FoodProductManager's pool once isOutZone reports it has left the
 * play zone. Subclasses hook in through Reset, OnInit, DoCollisionEnter2D and isOutZone.
 */
using UnityEngine;
using ProtectedGirl;
using RushRun;

using App;
using SylaviaUnityPlugin;

//里面包含废气和食物
public class FoodBase : GameElement
{
    public int id;
    public Rigidbody2D rbody;

    private ProtectedGame _cGame;
    public ProtectedGame cGame
    {
        get
        {
            // Converts game once, on first access, and caches the result while it stays non-null.
            if (_cGame == null)
            {
                _cGame = game.TransformObj<CKGame, ProtectedGame>();
            }
            return _cGame;
        }
    }
    [Header("主要子级对象")]
    public GameObject mainChild;

    [Header("影子对象")]
    public GameObject shadow;

    [Header("伤害量")]
    public int hurt = 1;

    //用于延迟移动
    public ProtectedGirl.DelayMoveComponent moveComponent;

    private bool isInit;
    public void Init()
    {
        // Reset runs before the isInit check, so subclasses are reset on every reuse from the pool
        // and not just the first time.
        Reset();
        if (isInit)
        {
            rbody.angularVelocity = 0;
            rbody.velocity = Vector2.zero;
            transform.localEulerAngles = Vector3.zero;
            return;
        }
        
        isInit = true;
        if (rbody == null)
        {
            // The Rigidbody2D is only looked up when none was assigned in the inspector.
            rbody = GetComponent<Rigidbody2D>();
        }
        rbody.angularVelocity = 0;
        rbody.velocity = Vector2.zero;
        transform.localEulerAngles = Vector3.zero;
        OnInit();
    }

    protected virtual void Reset()
    {

    }

    protected virtual void OnInit()
    {
    }

    protected override void DoFixedUpdate()
    {
        if (isOutZone())
        {
            BeCollecte();
            return;
        }
    }


    /// <summary>
    /// Compares the exact runtime type, so any type other than FoodStatic itself counts as dynamic.
    /// </summary>
    public bool isDynamic{ get{ return GetType() != typeof(FoodStatic); } }

    public void BeCollecte()
    {
        FoodProductManager.inst.CollecteFood(this);
    }

    public void PlayDestroyEff()
    {
        // Ids above 3 use effect 0 at the origin. Lower ids use effect 10 + id at the food's
        // position, so id 2 plays effect 12.
        if (id > 3)
        {
            SingerObject<BownManager>.inst.GetBown(0, Vector3.zero);
            return;
        }
        SingerObject<BownManager>.inst.GetBown(10 + id, transform.position, false);
    }

    protected virtual void DoCollisionEnter2D(Collision2D col)
    {
    }

    //Box2d 回调
    void OnCollisionEnter2D(Collision2D col)
    {
        DoCollisionEnter2D(col);
    }

    protected virtual bool isOutZone()
    {
        // With no zone set, a piece is never out of the zone. Otherwise it leaves once its local y
        // drops below bottomY.
        if (FoodProductManager.inst.zone != null)
            return transform.localPosition.y < FoodProductManager.inst.zone.bottomY;
        return false;
    }
}
