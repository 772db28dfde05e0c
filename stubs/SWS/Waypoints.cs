// Stand-in for the SWS waypoint asset: a path of child waypoints and a mover that follows it.
using UnityEngine;

namespace SWS
{
    /// Its children, in order, are the waypoints.
    public class PathManager : MonoBehaviour { }

    public class splineMove : MonoBehaviour
    {
        public enum LoopType { none, loop }
        public PathManager pathContainer;
        public bool onStart;
        public bool closeLoop;
        public LoopType loopType;
        public int startPoint;
        public float speed = 5f;
        bool moving, paused;
        int next;

        void Start()
        {
            if (!onStart) return;
            transform.position = Waypoint(startPoint).position;
            next = startPoint + 1;
            moving = true;
        }

        Transform Waypoint(int i) { return pathContainer.transform.GetChild(i); }

        void Update()
        {
            if (!moving || paused) return;
            int count = pathContainer.transform.childCount;
            if (next >= count)
            {
                if (loopType != LoopType.loop) { moving = false; return; }
                if (closeLoop) next = 0;
                else { transform.position = Waypoint(0).position; next = 1; }
            }
            Transform target = Waypoint(next);
            transform.LookAt(target);
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, target.position) < 1e-4f) next++;
        }

        /// Halts; for seconds above 0 it goes on after them.
        public void Pause(float seconds)
        {
            paused = true;
            if (seconds > 0) Invoke("Resume", seconds);
        }

        public void Resume() { paused = false; }
    }
}
