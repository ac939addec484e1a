/*
 * Dynamic food driven by its Rigidbody2D. Until its first collision, it spins its main child and
 * has its falling speed capped. On every fixed step its total speed is limited to maxSpeed. A
 * GameStatusChange listener, added once on first Init and removed in OnDestroy, saves the body's
 * velocities when the game stops and restores them when play resumes. After the first collision,
 * leaving the zone's sides or top also counts as out of the zone.
 */
using UnityEngine;

using ProtectedGirl;
using App;
using SylaviaUnityPlugin;

//动态食物
public class FoodDynamic : FoodBase
{
    [Header("自转速度")]
    public int rotationSpeed;
    [Header("最大速度")]
    public int maxSpeed = 100;
    [Header("未碰撞前最大Y速度")]
    public float unTouchMaxYspeed = 1;
    /// <summary>
    /// v是unTouchMaxYspeed的乘集
    /// </summary>
    float _unTouchMaxYspeed;
    /// <summary>
    /// For example, the default unTouchMaxYspeed of 1 gives a falling cap of 0.15 before the first
    /// contact.
    /// </summary>
    protected const float unTouchMaxYspeedRate = 0.15f;

    protected bool beCollider;

    Vector3 vel;
    Vector3 velWhenStop;
    float angularWhenStop;
    System.Action<object> onStatusChange;

    protected override void Reset()
    {
        if (rbody != null)
        {
            rbody.velocity = Vector2.zero;
        }
        beCollider = false;
    }
    protected override void OnInit()
    {
        // The rotation is applied once per fixed step. A rotationSpeed of 100 turns the child 2
        // degrees each step.
        rotate = new Vector3(0, 0, rotationSpeed * 0.02f);
        _unTouchMaxYspeed = unTouchMaxYspeed * unTouchMaxYspeedRate;
        // The handler is kept in onStatusChange so OnDestroy can remove the same delegate. OnInit
        // only runs on the first Init, so a pooled piece subscribes once.
        SingerObject<EventDispatcher>.inst.AddEvent("GameStatusChange", onStatusChange = (obj) =>
        {
            var status = (CKGame.GameStatus)obj;
            switch (status)
            {
                case CKGame.GameStatus.Stop:
                    if (isDynamic == true)
                    {
                        // The velocities are saved here because DoUpdateWhenStop makes the body
                        // kinematic and zeroes them. The saved values are what the Gaming case
                        // puts back.
                        velWhenStop = rbody.velocity;
                        angularWhenStop = rbody.angularVelocity;
                    }
                    break;
                case CKGame.GameStatus.Gaming:
                    if (isDynamic == true)
                    {
                        rbody.isKinematic = false;
                        rbody.velocity = velWhenStop;
                        rbody.angularVelocity = angularWhenStop;
                    }
                    break;
            }
        });
    }

    void OnDestroy()
    {
        SingerObject<EventDispatcher>.inst.RemoveEvent("GameStatusChange", onStatusChange);
    }

    /// <summary>
    /// Once set, spinning and the falling cap stop, isOutZone starts checking the sides and top,
    /// and any delayed sideways move is halted.
    /// </summary>
    public void BeCollider()
    {
        beCollider = true;
        if (moveComponent != null)
        {
            moveComponent.Stop();
        }

    }

    protected override void DoCollisionEnter2D(Collision2D col)
    {
        BeCollider();
    }

    protected override void DoUpdateWhenStop()
    {

        rbody.isKinematic = true;
        rbody.velocity = Vector3.zero;
        rbody.angularVelocity = 0;
    }

    protected Vector3 rotate;
    protected override void DoFixedUpdate()
    {
        base.DoFixedUpdate();
        if (rotationSpeed != 0 && !beCollider && mainChild != null)
        {
            mainChild.transform.Rotate(rotate);
        }
  
        if (!beCollider)
        {
            // Only downward speed is capped; upward and sideways motion pass unchanged.
            if (rbody.velocity.y < -_unTouchMaxYspeed)
            {
                rbody.velocity = new Vector2(rbody.velocity.x, -_unTouchMaxYspeed);
            }
        }
        // The direction is kept and the length capped. For example, (300,400) has length 500 and
        // becomes (60,80) when maxSpeed is 100.
        if (rbody.velocity.magnitude > maxSpeed)
        {
            rbody.velocity = rbody.velocity.normalized * maxSpeed;
        }
    }

    protected override bool isOutZone()
    {
        if (FoodProductManager.inst.zone != null)
        {
            if (beCollider)
            {
                var x = transform.localPosition.x;
                if (x < FoodProductManager.inst.zone.leftX || x > FoodProductManager.inst.zone.rightX)
                    return true;
                if (transform.localPosition.y > FoodProductManager.inst.zone.topY)
                    return true;
            }
            return transform.localPosition.y < FoodProductManager.inst.zone.bottomY;
        }
        return false;
    }
}
