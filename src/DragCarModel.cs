/*
 * Drags a model sideways with the pointer and, after release, eases it toward a target x that is
 * set from outside.
 */
using UnityEngine;


/// <summary>
/// 车模型的拖动
/// </summary>
public class DragCarModel : MonoBehaviour {

    //这个物体动 在driver修改
    [SerializeField]
    GameObject dragObj;

    bool bDragEnd;

    Vector3 velocity;
    Vector3 ReceivePosition;

    //之前的位置
    Vector3 pos;

    private void Update()
    {
        if (bDragEnd)
        {
            // Smooth time is four frames' duration and speed is capped at 1000 units per second;
            // the target's y and z were copied when the target was set.
            dragObj.transform.localPosition = Vector3.SmoothDamp(dragObj.transform.localPosition, ReceivePosition, ref velocity, Time.deltaTime * 4.0f, 1000);
        }
    }

    void OnDragStart()
    {
        bDragEnd = false;
        pos = dragObj.transform.localPosition;
    }

    /// <summary>
    /// Only x follows the drag, starting from the position captured in OnDragStart.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        bDragEnd = false;
        pos.x += delta.x;
        dragObj.transform.localPosition = pos;
    }

    void OnDragEnd()
    {
        bDragEnd = true;
    }

    public void SetDragEnd(bool active)
    {
        bDragEnd = active;
    }

    public void GetReceivePosition(float posx)
    {
        // Takes y and z from the current position, so easing moves along x only.
        ReceivePosition.x = posx;
        ReceivePosition.y = dragObj.transform.localPosition.y;
        ReceivePosition.z = dragObj.transform.localPosition.z;
    }

    /// <summary>
    /// Snaps at once, with no easing.
    /// </summary>
    public void SetPosition(float posx)
    {
        ReceivePosition.x = posx;
        ReceivePosition.y = dragObj.transform.localPosition.y;
        ReceivePosition.z = dragObj.transform.localPosition.z;

        dragObj.transform.localPosition = ReceivePosition;
    }
}
