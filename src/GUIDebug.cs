/*
 * Each OnGUI call draws this object's Collider2D bounds as a rectangle at the bounds' centre
 * depth, with the bottom and left edges in red and the right and top edges in blue, visible as
 * debug lines.
 */
using UnityEngine;

public class GUIDebug : MonoBehaviour {

    void OnGUI()
    {
        Bounds area = GetComponent<Collider2D>().bounds;

        Vector3 center = area.center;
        Vector3 min = area.center - area.extents;
        Vector3 max = area.center + area.extents;
        Debug.DrawLine(new Vector3(min.x, min.y, center.z), new Vector3(max.x, min.y, center.z), Color.red);
        Debug.DrawLine(new Vector3(min.x, min.y, center.z), new Vector3(min.x, max.y, center.z), Color.red);
        Debug.DrawLine(new Vector3(max.x, min.y, center.z), new Vector3(max.x, max.y, center.z), Color.blue);
        Debug.DrawLine(new Vector3(min.x, max.y, center.z), new Vector3(max.x, max.y, center.z), Color.blue);
    }
}
