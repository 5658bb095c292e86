// Stand-in for Simple Waypoint System (SWS.PathManager, SWS.splineMove) over DOTween
// (DG.Tweening.Tween): a looping move along the waypoints at speed units a second.
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal float duration, position;
        internal bool playing = true;

        /// <summary>The tween is set up when created; nothing is left to initialise.</summary>
        public void ForceInit()
        {
        }

        /// <summary>One loop's duration: the loops repeat without end.</summary>
        public float Duration(bool includeLoops = true) => duration;

        public void Goto(float to, bool andPlay = false)
        {
            position = to;
            playing = andPlay;
        }
    }
}

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public int startPoint;
        public float speed = 5f;
        public DG.Tweening.Tween tween, tweenDetailed;

        private float resumeAt;

        private void Start()
        {
            tween = tweenDetailed = new DG.Tweening.Tween { duration = Length(pathContainer.waypoints.Length - 1) / speed };
            tween.position = Length(startPoint) / speed;
            Place();
        }

        private void Update()
        {
            if (tween == null)
                return;
            if (!tween.playing && resumeAt > 0 && Time.time >= resumeAt)
                Resume();
            if (tween.playing)
                tween.position = (tween.position + Time.deltaTime) % tween.duration;
            Place();
        }

        /// <summary>Stops the move; a positive time resumes it after that many seconds.</summary>
        public void Pause(float seconds = 0f)
        {
            resumeAt = seconds > 0 ? Time.time + seconds : 0;
            if (tween != null)
                tween.playing = false;
        }

        public void Resume()
        {
            resumeAt = 0;
            if (tween != null)
                tween.playing = true;
        }

        private float Length(int toWaypoint)
        {
            float length = 0;
            for (int i = 1; i <= toWaypoint; i++)
                length += Vector3.Distance(pathContainer.waypoints[i - 1].position, pathContainer.waypoints[i].position);
            return length;
        }

        /// <summary>
        /// Stands at the tween's distance along the path, facing a point half a unit further on,
        /// so it turns through corners as on a curved path.
        /// </summary>
        private void Place()
        {
            float length = tween.duration * speed, distance = tween.position % tween.duration * speed;
            transform.position = Point(distance);
            Vector3 direction = Point((distance + 0.5f) % length) - transform.position;
            transform.rotation = Quaternion.Euler(0, System.MathF.Atan2(direction.x, direction.z) * 180f / System.MathF.PI, 0);
        }

        private Vector3 Point(float distance)
        {
            Transform[] points = pathContainer.waypoints;
            for (int i = 1; ; i++)
            {
                Vector3 from = points[i - 1].position, to = points[i].position;
                float segment = Vector3.Distance(from, to);
                if (distance <= segment || i == points.Length - 1)
                    return from + (to - from) * (segment > 0 ? distance / segment : 0);
                distance -= segment;
            }
        }
    }
}
