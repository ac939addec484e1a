/*
 * Moves the object through a list of waypoints in DoFixedUpdate. Start turns paths, given as
 * offsets, into local positions relative to the starting localPosition and copies them into the
 * curList queue. StartMove teleports the object to the first queued point and drops it; each step
 * then moves toward curList[0] at speed units per second, removing the point on arrival. When the
 * queue empties, Loop refills it, Pingpong refills it in reverse and Onece stops; OnMoveEnd fires
 * in all three cases. isLocal and isEasyMode start true and are never changed here, so only the
 * local, simple movement runs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class PathMove : GameElement
{
    public Action OnMoveEnd;
    public List<Vector3> paths;
    [Header("移动方式")]
    public MoveType moveType;
    [Header("是否开始就播放")]
    public bool isPlayAwake;
    [Header("速度")]
    public float speed = 1f;
    [Header("是否冻结旋转")]
    public bool isFreezeRotation = true;
    List<Vector3> curList = new List<Vector3>();
    private bool isStop = true;
    private bool isLocal = true;
    private bool isEasyMode = true;

    public void StartMove() {
        if(curList == null || curList.Count == 0) {
            return;
        }
        Vector3 point = curList[0];
        // The first point is consumed by the teleport, so movement heads toward the second point;
        // with a single point the next step finds the queue empty.
        curList.RemoveAt(0);
        if (isLocal) {
            transform.localPosition = point;
        }
        isStop = false;
    }
    public void Stop() {
        isStop = true;
    }
    public void Continue() {
        isStop = false;
    }
    void Start() {
        paths = paths == null ?new List<Vector3>():paths;
        if (isLocal) {
            UtilsCollections.ListDoSomething(paths, (Vector3 p, int ind) => {
                // Example: with a starting localPosition of (1,0,0) and an entry of (0,2,0), the
                // waypoint becomes (1,2,0).
                paths[ind] = p + transform.localPosition;
            });
        }      
       
        curList.AddRange(paths);
        if (isPlayAwake) {
            StartMove();
        }   
    }
    protected override void DoFixedUpdate() {
        if (isStop) {
            return;
        }

        if(curList.Count == 0) {
            if (moveType == MoveType.Loop) {
                curList.AddRange(paths);
                StartMove();
            } else if (moveType == MoveType.Pingpong) {
                // Reversing paths in place makes later Pingpong laps alternate direction.
                // StartMove then teleports to the old last point, which is where the object
                // already stands.
                ReversePos();
                StartMove();
            } else {
                isStop = true;
                UtilsEvent.Excute(OnMoveEnd);
                return;
            }
           
            // For Loop and Pingpong, OnMoveEnd fires at the end of every lap, not just once.
            UtilsEvent.Excute(OnMoveEnd);
            // An empty paths list leaves the queue empty even after a refill, so the step ends
            // here instead of reading curList[0].
            if (curList.Count == 0) return;
        }
        if (isEasyMode) {
            MoveEasyLogic();
        } else {
            MoveProLogic();
        }
    }
    private void MoveProLogic() {

    }
    private void MoveEasyLogic() {
        var p = GetNextPos();
        if (!isFreezeRotation) {
            transform.LookAt(p);
        }
        if (isLocal) {
            Vector3 m = p - transform.localPosition;
            // The object snaps to the point when it is within one step's distance, which avoids
            // overshooting. For example, with speed 1 and 0.02-second steps, it snaps once it is
            // within 0.02 units.
            if (m.magnitude <= speed * Time.fixedDeltaTime) {
                transform.localPosition = p;
                curList.RemoveAt(0);
            } else {
                transform.localPosition += m.normalized * speed * Time.fixedDeltaTime;
            }
        }
    }
    private Vector3 GetNextPos() {
        return curList[0];
    }
    private void ReversePos() {
        paths.Reverse();
        curList.AddRange(paths);
        
    }
    public enum MoveType {
        Onece,
        Loop,
        Pingpong
    }
}
