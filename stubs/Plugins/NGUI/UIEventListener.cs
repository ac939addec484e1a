// Stand-in for NGUI: UIEventListener, answering the click and drag messages UICamera sends.
using UnityEngine;

/// <summary>
/// Only click, drag and drag-end are answered; NGUI's listener also handles hover, press and
/// select.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VectorDelegate onDrag;
    public VoidDelegate onDragEnd;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }

    void OnDragEnd()
    {
        if (onDragEnd != null) onDragEnd(gameObject);
    }

    public static UIEventListener Get(GameObject go)
    {
        var listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
