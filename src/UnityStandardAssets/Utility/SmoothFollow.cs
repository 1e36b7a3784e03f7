using UnityEngine;


namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Keeps the camera distance units behind and height units above the target. Yaw and height
    /// ease toward the target's values each frame.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField] public Transform target;
        [SerializeField] public float distance = 10.0f;
        [SerializeField] public float height = 5.0f;
        /// <summary>
        /// Both dampings are 0 unless set in the Inspector. At 0 the lerp factor is 0, so yaw and
        /// height never move from the camera's current values. At 3 and 30 fps each frame closes a
        /// tenth of the gap, and any factor of 1 or more snaps straight to the target.
        /// </summary>
        [SerializeField] private float rotationDamping;
        [SerializeField] private float heightDamping;

        int PLValue;

        // Use this for initialization
        void Start() { }

        // Update is called once per frame
        void LateUpdate()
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
}
