/*
 * Each frame, places this transform at the target's position plus a fixed offset, in local or
 * world space according to isLocalPosition, and can optionally turn it to face the target. target
 * must be assigned. In local mode the offset is added to the target's local position, so the
 * result matches visually only when both objects share a parent.
 */
using UnityEngine;

public class LockObj : MonoBehaviour
{
    public Transform target;
    public Vector3 distance;
    public bool isLookAt;
    public bool isLocalPosition = true;
    // Update is called once per frame
    void Update()
    {
        if(isLocalPosition)
            transform.localPosition = target.localPosition + distance;
        else
            transform.position = target.position + distance;
        if (isLookAt)
            transform.LookAt(target);
    }
}
