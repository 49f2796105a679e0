using UnityEngine;

/// <summary>
/// Eases the camera toward its target, keeping its own z.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float followSpeed = 5f;

    private void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, TargetPosition(), followSpeed * Time.deltaTime);
    }

    public void SnapToTarget()
    {
        transform.position = TargetPosition();
    }

    Vector3 TargetPosition()
    {
        return new Vector3(target.position.x, target.position.y, transform.position.z);
    }
}
