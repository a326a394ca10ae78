// Stand-in for the SWS (Simple Waypoint System) package: a small working replacement that moves
// its object along the straight lines between a path's waypoints, looping from the last to the first.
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
        public bool onStart;
        public float speed;
        int next;
        bool moving;

        void Start()
        {
            if (onStart)
            {
                transform.position = pathContainer.waypoints[0].position;
                next = 1 % pathContainer.waypoints.Length;
                moving = true;
            }
        }

        /// <summary>Moves speed × deltaTime a frame, facing the way it goes; at 0 or below it stands still.</summary>
        void Update()
        {
            float step = speed * Time.deltaTime;
            for (int hop = 0; moving && step > 0 && hop < pathContainer.waypoints.Length; hop++)
            {
                Vector3 target = pathContainer.waypoints[next].position;
                Vector3 way = target - transform.position;
                float distance = way.magnitude;
                if (distance > 0)
                {
                    transform.rotation = Quaternion.LookRotation(way);
                }
                if (distance > step)
                {
                    transform.position = transform.position + way * (step / distance);
                    return;
                }
                transform.position = target;
                step -= distance;
                next = (next + 1) % pathContainer.waypoints.Length;
            }
        }

        public void ChangeSpeed(float value)
        {
            speed = value;
        }
    }
}
