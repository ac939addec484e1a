/*
 * Static food that drifts down at Yspeed units per second by moving its transform each fixed step.
 */
using UnityEngine;


//静态食物
public class FoodStatic : FoodBase
{

    public float Yspeed = 1;

    protected override void DoFixedUpdate()
    {
        base.DoFixedUpdate();
        pos = transform.localPosition;
        pos.y -= Yspeed * Time.fixedDeltaTime;
        transform.localPosition = pos;
    }

    int scale = 80;
    Vector3 pos;
}
