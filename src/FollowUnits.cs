/*
 * Within 4 units of the first object tagged Unit, which is found once in Start, this object turns
 * toward that object and moves forward at 3 units per second. Farther away it stays still.
 */
using UnityEngine;

public class FollowUnits : MonoBehaviour
{
    private Transform tr_Player;
    private float f_RotSpeed = 3f;
    private float f_MoveSpeed = 3f;

    void Start()
    {
        tr_Player = GameObject.FindGameObjectWithTag("Unit").transform;
    }

    void Update()
    {
        if (Vector3.Distance(transform.position, tr_Player.position) < 4)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(tr_Player.position - transform.position), f_RotSpeed * Time.deltaTime);
            transform.position += transform.forward * f_MoveSpeed * Time.deltaTime;
            transform.LookAt(tr_Player.position);
        }
    }
}
