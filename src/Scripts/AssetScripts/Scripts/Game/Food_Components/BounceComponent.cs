/*
 * Pushes dynamic Food-layer pieces sideways when they collide with this object, so they feel
 * squeezed away from its centre.
 */
using UnityEngine;

public class BounceComponent : MonoBehaviour
{

    //碰撞反作用力
    private Rigidbody2D r2b;
    //反作用力大小
    public int force = 50;

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.contacts != null && col.contacts.Length > 0 && col.gameObject.layer == LayerMask.NameToLayer("Food"))
        {
            //碰撞层级
            //获取与之碰撞的刚体对象如果是动态刚体则施加给予一定作用力
            FoodBase fb = col.gameObject.GetComponent<FoodBase>();
            if (fb == null)
            {
                Debug.LogError("策划请检查下：检测到碰撞，但是没有FoodBase类");
                return;
            }
            // Static pieces are left alone. A piece to the right is pushed right by force and one
            // to the left is pushed left. One at exactly the same x gets no push.
            if (fb.isDynamic)
            {
                r2b = fb.rbody;

                //体会到两边被挤压的感觉方向与碰撞点与自己中心点关系
                if (r2b.transform.localPosition.x > this.transform.localPosition.x)
                {
                    DoForce(new Vector2(force, 0),r2b);
                }
                else if (r2b.transform.localPosition.x < this.transform.localPosition.x)
                {
                    DoForce(new Vector2(-force,0),r2b);
                }
            }
        }
    }

    private void DoForce(Vector2 v2,Rigidbody2D r2b){
        r2b.AddForce(v2);
    }
}
