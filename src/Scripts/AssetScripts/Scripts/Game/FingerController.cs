/*
 * Moves the object in go by dragging the first touch. The finger's pixel movement is scaled into
 * an SW×SH design space, cut short before colliders on the "Food" layer found by 2D raycasts, and
 * clamped to a box centred on the origin. Awake builds two helper child transforms, tempTf and
 * tempTf2, and caches go's Knight and Rigidbody2D. DoFixedUpdate uses the helpers to turn local
 * positions into world positions for the raycasts. Each fixed step tracks the touch phase in
 * isMouseDown and prePos, and only a Moved phase shifts go.
 */
using UnityEngine;
using System;

public class FingerController : GameElement
{
    public Action<Vector3> OnDraging;
    public bool UnMoveHere;
    public GameObject go;
    public GameObject drag;
    Rigidbody2D r2d;
    public Vector2 delta;
    public bool isOver;
    public int SW = 540;
    public int SH = 960;
    public Transform tempTf;
    public Transform tempTf2;

    void Awake()
    {
        // The helpers are only created when none are assigned. They are placed at a local position
        // so their world position can be read back for raycasting.
        if (tempTf == null)
        {
            var obj = new GameObject("tempTf");
            tempTf = obj.transform;
            UtilsGameObject.SetParent(obj,gameObject);

            obj = new GameObject("tempTf2");
            tempTf2 = obj.transform;
            UtilsGameObject.SetParent(obj, gameObject);
            
        }
        knight = go.GetComponent<Knight>();
        r2d = go.GetComponent<Rigidbody2D>();
            
    }

    public void SetProCheck()
    {
            
    }



    Vector3[] offsets = new Vector3[]{
    };

    public bool hasTempShile{
        get{
            return false;
        }
    }

    Knight knight;
    bool isMouseDown = false;
    Vector2 prePos;
    RaycastHit2D rh2d;
    protected override void DoFixedUpdate()
    {
        if (isOver)
            return;
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            // Ended closes the drag and Began opens it at the current position. Both can be
            // handled for the same touch in one step.
            if (touch.phase == TouchPhase.Ended)
                isMouseDown = false;

            if (touch.phase == TouchPhase.Began)
            {
                isMouseDown = true;
                prePos = touch.position;
            }

            if (touch.phase == TouchPhase.Moved)
            {
                // A Moved phase with no drag open has a stale prePos, so this step only records
                // the start point and moves nothing.
                if (isMouseDown == false)
                {
                    isMouseDown = true;
                    prePos = touch.position;
                    return;
                }

                // go is positioned directly each step, so the body's velocity is cleared to stop
                // physics adding its own motion.
                r2d.velocity = Vector2.zero;
                delta = GetDelta(touch.position - prePos);
                prePos = touch.position;
                Vector3 deltaV3 = new Vector3(delta.x, delta.y , 0);
                
                Vector3 pos = go.transform.localPosition + deltaV3;
                tempTf.localPosition = pos;
                // The ray starts at go's world position, runs along the drag direction, and is as
                // long as the world distance to the target. The mask is built from the layer
                // index, so only Food colliders count.
                rh2d = Physics2D.Raycast(V3ToV2(go.transform.position), delta.normalized, (tempTf.position - go.transform.position).magnitude, 1 << LayerMask.NameToLayer("Food"));
                if (rh2d.collider != null)
                {
                    tempTf.position = rh2d.point;
                    // On a hit, the target is pulled back from the hit point along the drag by 0.3
                    // × knight.radius × knight.size. This stops go short of the food instead of on
                    // it.
                    pos = tempTf.localPosition - deltaV3.normalized * knight.radius * knight.size * 0.3f;
                } 
                pos = BoxSpace(pos);
                // Each offset casts a parallel ray from go's position shifted by that offset, so
                // the object's edges are checked as well as its centre.
                foreach (var offset in offsets)
                {
                    Vector3 tempStart = go.transform.localPosition + offset;
                    Vector3 tempEnd = tempStart +  new Vector3(delta.x, delta.y, 0);
                    tempTf2.localPosition = tempStart;
                    tempTf.localPosition = tempEnd;

                    rh2d = Physics2D.Raycast(V3ToV2(tempTf2.position), delta.normalized, (tempTf.position - tempTf2.position).magnitude, 1 << LayerMask.NameToLayer("Food"));
                    if (rh2d.collider != null)
                    {
                        tempTf.position = rh2d.point;
                        tempEnd = tempTf.localPosition + offset;
                        // The candidate closer to go's current position wins, so the shortest
                        // blocked move is used.
                        if (Vector3.Distance(pos, go.transform.localPosition) > Vector3.Distance(tempEnd, go.transform.localPosition))
                        {
                            pos = tempEnd;
                        }
                    }


                }
                
                go.transform.localPosition = pos;
            }
        }
    }

    private Vector2 V3ToV2(Vector3 v3)
    {
        return new Vector2(v3.x, v3.y);
    }

    /// <summary>
    /// Converts a screen-pixel delta into design units. For example, with SW 540 and a screen 1080
    /// pixels wide, a 100-pixel move becomes 50 units.
    /// </summary>
    Vector2 GetDelta(Vector2 delta)
    {
        delta.x = delta.x * SW / Screen.width;
        delta.y = delta.y * SH / Screen.height;
        return delta;
    }


    /// <summary>
    /// The bounds use integer division, so SW 540 gives ±270 and x 300 is clamped to 270. An odd
    /// size truncates, so 541 also gives 270.
    /// </summary>
    public Vector3 BoxSpace(Vector3 pos)
    {
        if (pos.x < -SW / 2)
            pos.x = -SW / 2;
        else if (pos.x > SW / 2)
            pos.x = SW / 2;
        if(pos.y< -SH / 2)
            pos.y = -SH / 2;
        else if(pos.y>SH / 2)
            pos.y = SH / 2;
        return pos;
    }
}
