/*
 * Flies the camera through the static waypoint list that WaypointCam fills. Each frame it turns
 * gradually toward the current waypoint and moves forward along its own facing. Once the waypoint
 * is within magnitudeMax in camera-local space, the index advances and wraps to 0 after the last
 * one, so the flight loops.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour
{
    
    
    public float rotateSpeed = 1.0f;    //旋转的速度常量
    public float moveSpeed = 10.0f;    //移动的速度常量
    public float magnitudeMax=10.0f;  //到达位置的距离常量
    int currentWaypoint;   //当前的路点的索引
    void Update()
    {
        if (WaypointCam.waypoints.Length > 0)  //如果路点的个数大于0
        {
            //获取相对于相机的位置
            Vector3 waypoint = transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x, WaypointCam.waypoints[currentWaypoint].position.y, WaypointCam.waypoints[currentWaypoint].position.z));
            //获取当前时刻的路点的位置
            Vector3 targetPoint = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x, WaypointCam.waypoints[currentWaypoint].position.y, WaypointCam.waypoints[currentWaypoint].position.z);
            // With rotateSpeed 1 at 60 fps, each frame's Slerp closes about 1/60 of the remaining
            // turn.
            Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);  //期望相机的旋转角度
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotateSpeed);   //更新相机的旋转角度
            Vector3 forward = transform.TransformDirection(Vector3.forward);   //获取相机的前进方向
            // The camera moves along its facing, not straight at the target, so its path curves in
            // toward each waypoint.
            transform.position += forward * moveSpeed * Time.deltaTime;    //改变相机的位置
            //如果到达了当前的路点
            if (waypoint.magnitude < magnitudeMax)
            {
                currentWaypoint++;    //增加索引
                if (currentWaypoint >= WaypointCam.waypoints.Length)  //如果索引超过了数组的长度
                {
                    currentWaypoint = 0;   //索引置0
                }
            }
        }
    }
}
