// Replacement for the SWS waypoint mover.
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public PathMode pathMode = PathMode.Full3D;
        public AxisConstraint lockPosition, lockRotation;
        public bool moveToPath;
        public float speed = 5;

        public void StartMove() { }
        public void Resume() { }
        public void Pause(float seconds) { }
    }
}
