// Replacement for the SWS waypoint mover, written from the scripts' calls: a path of waypoints, and
// a mover that walks its object along one at a set speed.
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    /// <summary>A path: its waypoints in order.</summary>
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        /// <summary>Full3D turns the object toward where it goes; Ignore leaves its rotation.</summary>
        public PathMode pathMode = PathMode.Full3D;
        /// <summary>Axes kept where they were while moving.</summary>
        public AxisConstraint lockPosition, lockRotation;
        /// <summary>Walk to the first waypoint from where the object stands, rather than start there.</summary>
        public bool moveToPath;
        /// <summary>Units a second.</summary>
        public float speed = 5;

        Vector3[] points;
        int next;
        bool paused;
        float resumeAt;

        public void StartMove()
        {
            points = pathContainer.waypoints.Select(w => w.position).ToArray();
            next = 0;
            if (!moveToPath) transform.position = points[next++];
            paused = false;
        }

        public void Resume() => paused = false;

        /// <summary>Holds the object; with a positive time it goes on by itself after that many seconds.</summary>
        public void Pause(float seconds)
        {
            paused = true;
            resumeAt = seconds > 0 ? Time.time + seconds : float.MaxValue;
        }

        void Update()
        {
            if (paused && Time.time >= resumeAt) paused = false;
            if (paused || points == null || next >= points.Length) return;
            Vector3 from = transform.position;
            Vector3 to = Vector3.MoveTowards(from, points[next], speed * Time.deltaTime);
            if (Vector3.Distance(to, points[next]) < 1e-4f) next++;
            transform.position = Keep(lockPosition, from, to);
            if (pathMode == PathMode.Full3D && (to - from).magnitude > 0)
            {
                Vector3 turned = Keep(lockRotation, transform.eulerAngles, Quaternion.LookRotation(to - from).eulerAngles);
                transform.rotation = Quaternion.Euler(turned.x, turned.y, turned.z);
            }
        }

        static Vector3 Keep(AxisConstraint locked, Vector3 was, Vector3 now) => new Vector3(
            (locked & AxisConstraint.X) != 0 ? was.x : now.x,
            (locked & AxisConstraint.Y) != 0 ? was.y : now.y,
            (locked & AxisConstraint.Z) != 0 ? was.z : now.z);
    }
}
