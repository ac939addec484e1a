/*
 * Moves a food object sideways by a given distance once a delay has passed. It steps in
 * FixedUpdate only while both its own flag and the food's isGaming are set, so the countdown and
 * the move both freeze while the game is not running.
 */
using UnityEngine;

namespace ProtectedGirl
{
    //延迟后横向移动
    public class DelayMoveComponent : MonoBehaviour
    {
        FoodBase food;
        float delay;
        float leftX;
        float speed;
        bool isMove;

        void Awake()
        {
            food = GetComponent<FoodBase>();
        }

        public void Init(float _delay, int _moveX, float _moveXSpeed)
        {
            delay = _delay;
            leftX = _moveX;
            speed = _moveXSpeed;
            isMove = true;
        }

        public void Stop()
        {
            isMove = false;
        }

        void FixedUpdate()
        {
            if (!isMove || !food.isGaming)
                return;
            if (delay > 0)
            {
                delay -= Time.fixedDeltaTime;
                return;
            }
            // Each step is the smaller of the distance left and speed times the tick, with the
            // sign of leftX, so it never overshoots. For example, leftX 5 with a per-tick step of
            // 2 moves 2, then 2, then 1 and stops at exactly zero.
            var step = Mathf.Min(Mathf.Abs(leftX), speed * Time.fixedDeltaTime) * Mathf.Sign(leftX);
            transform.localPosition += new Vector3(step, 0, 0);
            leftX -= step;
            isMove = leftX != 0;
        }
    }
}
