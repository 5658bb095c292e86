/*
 * Fills each listed path with randomly chosen vehicle prefabs. Awake creates one vehicle per path.
 * Its start callback then calls InitPath, which measures the path from that vehicle's tween,
 * spawns the remaining vehicles, and places each one at an increasing offset along the path.
 */
using System.Collections.Generic;
using SWS;
using UnityEngine;
using DG.Tweening;

namespace ParkingGame
{
    public class TrafficSpawnner : MonoBehaviour
    {
        /// <summary>
        /// This is the length one vehicle takes up, in the same units as the tween duration that
        /// InitPath reads.
        /// </summary>
        private const float _vehicleSize = 1.5f;

        [SerializeField]
        private List<PathManager> _pathList = new List<PathManager>();
        [SerializeField, Range(0,25)]
        private int _traffic = 12;
        [SerializeField]
        private List<GameObject> _preafabList = new List<GameObject>();
        
        private List<List<splineMove>> _splineMoves = new List<List<splineMove>>();

        private void Awake()
        {
            GenerateTraffic();
        }

        private void GenerateTraffic()
        {

            int i = 0;
            foreach (var path in _pathList)
            {
                _splineMoves.Add(new List<splineMove>());

                var t = CreateSplineMove(path, 0);
                _splineMoves[i].Add(t);

                int pathIndex = i; // A copy, because the callback would otherwise read the loop's later i.

                // InitPath reads this vehicle's tween, so it runs from the start callback rather
                // than straight after creation.
                t.GetComponent<MonoBehaviorCallback>().SetStartCallback(()=>InitPath(pathIndex));
                i++;
            }
        }

        private splineMove CreateSplineMove (PathManager path, int index)
        {
            // Every prefab needs a splineMove and a MonoBehaviorCallback component.
            var t = Instantiate(_preafabList[Random.Range(0,_preafabList.Count)]);

            t.transform.parent = this.transform;

            t.name = "TrafficItem" + index;

            splineMove splineMove = t.GetComponent<splineMove>();

            splineMove.pathContainer = path;
            splineMove.startPoint = 0;

            return splineMove;
        }

        private void InitPath (int index)
        {
            _splineMoves[index][0].tween.ForceInit();

            float length = _splineMoves[index][0].tween.Duration(true);

            // Example: a duration of 20 gives 13 vehicles, which the _traffic limit of 12 caps to
            // 12; the loop then adds 11 more.
            int trafficOnPath = (int)(length / _vehicleSize);
            trafficOnPath = Mathf.Min(trafficOnPath, _traffic);

            for (int i = 0; i < trafficOnPath - 1; i++)
            {
                _splineMoves[index].Add(CreateSplineMove(_pathList[index], i + 1));
            }

            // Continuing the example: 20 − 18 leaves 2, and 2/11 ≈ 0.18 is the most random gap
            // each vehicle gets. The last offset is therefore at most length − 1.5.
            float leftoverLength = length - trafficOnPath * _vehicleSize;
            float perVehicleSpace = leftoverLength / (trafficOnPath - 1);

            float nextPosition = 0;
            int j = 0;
            foreach (var spline in _splineMoves[index])
            {
                if (j != 0)
                {
                    float tpos = nextPosition;
                    // Each added vehicle jumps to its offset when its own start fires. tpos holds
                    // a separate copy of the offset for each closure.
                    spline.GetComponent<MonoBehaviorCallback>().SetStartCallback(() =>
                    {
                        spline.tweenDetailed.ForceInit();
                        spline.tweenDetailed.Goto(tpos, true);
                    });
                }
                else
                {
                    // The first vehicle has already started, because this runs inside its
                    // callback, so it is moved straight away.
                    spline.tweenDetailed.Goto(nextPosition, true);
                }

                j++;

                nextPosition += _vehicleSize;
                nextPosition += Random.Range(0, perVehicleSpace);
            }
        }
    }
}
