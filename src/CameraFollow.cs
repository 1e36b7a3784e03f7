/*
 * Moves a camera toward a target on every late frame. In simple mode SoClose alone keeps it a
 * fixed distance behind the target, with damped yaw and height. Otherwise LateUpdate aims at the
 * target and measures the distance to it. TargetConnector then casts a ray along the view to set
 * OnTarget, and FollowTarget uses both values to choose how to move. DistanceTarget and OnTarget
 * are shared state, refreshed each frame in that order before FollowTarget reads them.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [HideInInspector]
    public float distance = 1.0f;
    [HideInInspector]
    public float height = 1.0f;
    [HideInInspector]
    public float heightDamping = 2.0f;
    [HideInInspector]
    public float rotationDamping = 3.0f;

    public Transform target;
    public float smoothing;

    public float MaxDistance;
    public float MinDistance;
    private Transform _myTransform;

    public float DistanceTarget;

    public bool SimpleFollow;
    bool OnTarget = false;

    void Start()
    {
        _myTransform = transform;

        // Replaces the defaults and any serialized values, so SoClose works with 2.5 up and 3.8
        // back unless other code changes them later.
        height = 2.5f;
        distance = 3.8f;
        rotationDamping = 3.0f;
        heightDamping = 3.0f;
    }

    void LateUpdate()
    {
        if (SimpleFollow)
        {
            SoClose();

            return;
        }
        if (!target)
            return;

        // Aiming first makes the forward ray in TargetConnector point straight at the target.
        transform.LookAt(target);
        DistanceTarget = Vector3.Distance(target.position, transform.position);

        TargetConnector();

        FollowTarget();
    }

    void TargetConnector()
    {
        RaycastHit hit;
        Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward) * 200, out hit);
        Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 200, Color.green);
        // OnTarget is true only when the first collider on the ray has the same name as the
        // target's root object, meaning nothing blocks the view; when the ray hits nothing,
        // hit.collider stays null.
        if (hit.collider != null && hit.collider.name == target.root.name)
            OnTarget = true;
        else
            OnTarget = false;
    }

    void FollowTarget()
    {
        // These checks are independent and all use the distance measured before any move this
        // frame, so several can apply together. Example: with smoothing 2, a distance of 10 and a
        // clear view, the camera moves 2 × 4 = 8 units/s toward the target.
        if (DistanceTarget > MaxDistance && OnTarget)
        {
            if (DistanceTarget > 7f)
                transform.position = Vector3.MoveTowards(transform.position, target.position, smoothing * 4 * Time.deltaTime);
            else
                transform.position = Vector3.MoveTowards(transform.position, target.position, smoothing * Time.deltaTime);
        }

        if (DistanceTarget < MinDistance && OnTarget)
        {
            SoClose();
        }

        if (DistanceTarget <= 0.3f)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 8f * Time.deltaTime, transform.position.z);
        }

        // When the view is blocked, the camera closes in at 50 units per second whatever smoothing
        // is set to.
        if (!OnTarget)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.position, 50 * Time.deltaTime);
        }

        if (transform.position.y <= 428.5f)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.8f * Time.deltaTime, transform.position.z);
        }
    }

    void SoClose()
    {
        if (!target)
            return;

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }
}
