/*
 * Circles the camera around the target at a fixed distance. Start takes yaw and pitch from the
 * current rotation, and each LateUpdate turns the raw yaw, eases the smoothed angles toward the
 * raw ones, and builds the camera's pose from them.
 */
using UnityEngine;

public class OrbitCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;

    public float xSpeed = 5.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    public float x, y, smoothX, smoothY;

    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }

    void LateUpdate()
    {
        if (target)
        {
            // Yaw turns by xSpeed + 20 degrees per second, so 25 with the default 5.
            x += xSpeed * Time.deltaTime + 20f * Time.deltaTime;
            smoothX = Mathf.Lerp(smoothX, x, Time.deltaTime * 5f);
            smoothY = Mathf.Lerp(smoothY, y, Time.deltaTime * 5f);
            y = ClampAngle(y, yMinLimit, yMaxLimit);
            Quaternion rotation = Quaternion.Euler(smoothY, smoothX, 0);
            // Rotating (0, 0, -distance) places the camera that far behind the target along its
            // view direction.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Wraps the angle once, then clamps it, so 400 becomes 40, which already lies within -20 to
    /// 80.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
