/*
 * Holds the four edges of an area. At Start it copies each marker's local x or y into plain
 * floats, so the bounds are kept as numbers relative to each marker's parent.
 */
using UnityEngine;

public class Zone : MonoBehaviour {

    public Transform left;
    public Transform right;
    public Transform top;
    public Transform bottom;

    public float leftX;
    public float rightX;
    public float topY;
    public float bottomY;

    void Start () {
        leftX = left.transform.localPosition.x;
        rightX = right.transform.localPosition.x;
        topY = top.transform.localPosition.y;
        bottomY = bottom.transform.localPosition.y;
    }
}
