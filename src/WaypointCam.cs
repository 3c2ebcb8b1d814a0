/*
 * Collects the Transforms under this object into the shared static waypoint list that FlyCam
 * follows. In the editor it draws each waypoint as a solid sphere and a wire sphere.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour
{
    public static Transform[] waypoints;  //路点变换组件数组
    public Color WaypointsColor = new Color(1, 0, 0, 1);  //显示路点的颜色
    public bool draw = true;   //是否执行开关
    void Awake()
    {
        //获取sphere父对象下的所有子物体的Transform组件
        waypoints = gameObject.GetComponentsInChildren<Transform>();
    }
    void OnDrawGizmos()
    {
        if (draw)
        {
            waypoints = gameObject.GetComponentsInChildren<Transform>();   //获取所有路点对象的变换组件
            //变量路点数组
            foreach (Transform t in waypoints)
            {
                Gizmos.color = WaypointsColor;   //Gizmos的颜色为路点的颜色
                Gizmos.DrawSphere(t.position, 1f);   //绘制中间实体的小球
                Gizmos.color = WaypointsColor;
                Gizmos.DrawWireSphere(t.position, 6);  //绘制外面线框球
            }
        }
    }
}
