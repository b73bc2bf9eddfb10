/*
 * Picks random points on a horizontal rectangle centred on this object, sized from its mesh bounds
 * and local scale, and remembers chosen points so later picks avoid them until removeSavedPoint
 * frees one.
 */
using UnityEngine;
using System.Collections.Generic;

public class RangeTool : MonoBehaviour
{
    List<Vector3> pointSave = new List<Vector3>();
    Vector3 center;
    float xExtent, zExtent;

    // Use this for initialization
	void Start ()
    {
        center = transform.position;
        Bounds mybounds = GetComponent<MeshFilter>().mesh.bounds;
        // Extents are half-sizes, so the range is centre plus or minus the extent: a mesh with x
        // extent 0.5 at x scale 4 gives points within 2 of the centre.
        xExtent = mybounds.extents.x * transform.localScale.x;
        zExtent = mybounds.extents.z * transform.localScale.z;
    }

    /// <summary>
    /// 在范围内取得一个不重复的点
    /// </summary>
    /// <param name="save">是否保存该点，不保存下次调用还可能重复</param>
    /// <returns></returns>
    public Vector3 getRandomPoint(bool save = true)
    {
        Vector3 randpoint = new Vector3();
        do
        {
            randpoint.x = center.x + Random.Range(-xExtent, xExtent);
            randpoint.y = center.y;
            randpoint.z = center.z + Random.Range(-zExtent, zExtent);
        } while (pointSave.Contains(randpoint));

        if(save)
            pointSave.Add(randpoint);
        return randpoint;
    }

    /// <summary>
    /// 删除已保存的某点，此时这个点可能被使用
    /// </summary>
    /// <param name="point"></param>
    public void removeSavedPoint(Vector3 point)
    {
        pointSave.Remove(point);
    }

    private void OnDrawGizmos()
    {
        foreach (var item in pointSave)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(item, 0.2f);
        }
    }
  
}
