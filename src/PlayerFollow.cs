/*
 * Keeps the camera at a fixed offset from whichever character SwitchCharButton marks as current,
 * and lets four CameraRotate buttons swing that offset around the character. The offset is
 * captured once in Start and only changed by rotation. LateUpdate runs after all Update calls; it
 * applies the rotations, eases toward target plus offset, and faces the target.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class PlayerFollow : MonoBehaviour
{
    public Transform PlayerTransform;
    private SwitchCharButton accessSwitchCharButton;
    public GameObject SwitchCharObject;
    private Vector3 _cameraOffset;

    [Range(0.01f, 1.0f)]
    public float SmoothFactor = 0.5f;

    public bool RotateAroundPlayer = true;
    public bool LookAtPlayer;
    public float RotationsSpeed = 20.0f;
    private float rotateLeftFactor;
    private float rotateRightFactor;
    private CameraRotate accessRotationLeft;
    private CameraRotate accessRotationRight;
    private CameraRotate accessRotationUp;
    private CameraRotate accessRotationDown;
    public GameObject rotationObjectRight;
    public GameObject rotationObjectLeft;
    public GameObject rotationObjectUp;
    public GameObject rotationObjectDown;
    void Start()
    {
        // Captured against the initial PlayerTransform; later target switches keep this offset
        // instead of recomputing it.
        _cameraOffset = transform.position - PlayerTransform.position;
        accessRotationRight = rotationObjectRight.GetComponent<CameraRotate>();
        accessRotationLeft = rotationObjectLeft.GetComponent<CameraRotate>();
        accessSwitchCharButton = SwitchCharObject.GetComponent<SwitchCharButton>();
        accessRotationDown = rotationObjectDown.GetComponent<CameraRotate>();
        accessRotationUp = rotationObjectUp.GetComponent<CameraRotate>();
    }

    void LateUpdate()
    {
        PlayerTransform = accessSwitchCharButton.CurrentMain.transform;
        if (accessRotationLeft.rotateLeft == true) {
           // Each held frame turns the offset by 1.5 × RotationsSpeed degrees, which is 30 with
           // the default of 20, so the speed depends on frame rate.
           var camTurnAngle = Quaternion.AngleAxis(1.5f * RotationsSpeed, Vector3.up);
            _cameraOffset = camTurnAngle * _cameraOffset;
            transform.LookAt(PlayerTransform);
        }

        if (accessRotationRight.rotateRight == true)  {
            var camTurnAngle = Quaternion.AngleAxis(1.5f * RotationsSpeed, Vector3.down);
            _cameraOffset = camTurnAngle * _cameraOffset;
            transform.LookAt(PlayerTransform);
        }

        if (accessRotationUp.rotateUp == true) {
            // Up and down rotate about the world X axis, not the camera's own right axis, so the
            // on-screen tilt changes with the camera's position around the character.
            var camTurnAngle = Quaternion.AngleAxis(1.5f *RotationsSpeed, Vector3.right);
            _cameraOffset = camTurnAngle * _cameraOffset;
            transform.LookAt(PlayerTransform);
        }

        if(accessRotationDown.rotateDown == true) {
            var camTurnAngle = Quaternion.AngleAxis(1.5f *RotationsSpeed, Vector3.left);
            _cameraOffset = camTurnAngle * _cameraOffset;
            transform.LookAt(PlayerTransform);
        }

        Vector3 newPos = PlayerTransform.position + _cameraOffset;

        // Slerp with SmoothFactor 0.5 closes part of the gap each frame; a value of 1 snaps to
        // newPos.
        transform.position = Vector3.Slerp(transform.position, newPos, SmoothFactor);

        if (LookAtPlayer || RotateAroundPlayer) {
            transform.LookAt(PlayerTransform);
        }
    }
}
