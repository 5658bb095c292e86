/*
 * Leads the player through an ordered list of checkpoints. Awake hides every renderer, then shows
 * the entry at _index with the first material and the next one with the second. Next accepts only
 * the checkpoint right after the current one, deactivates the current one and advances. After the
 * last entry it activates the final checkpoint object instead.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ParkingGame
{
    public sealed class CheckpointManager : MonoBehaviour
    {
        [SerializeField]
        private Material _firstCheckpoint;

        [SerializeField]
        private Material _secondCheckpoint;

        [SerializeField]
        private GameObject _finalCheckpoint;
        /// <summary>
        /// List order is the route; Next expects each checkpoint's position plus one.
        /// </summary>
        [SerializeField]
        public List<GameObject> _checkpoints = new List<GameObject>();

        private int _index;

        public void Awake()
        {
            InitCheckpoints();
            _finalCheckpoint.SetActive(false);
        }

        /// <summary>
        /// init checkpoints(hide, set color)
        /// </summary>
        public void InitCheckpoints()
        {
            foreach (GameObject go in _checkpoints)
            {
                go.GetComponent<MeshRenderer>().enabled = false;
            }
            ShowTwoCheckpoints();
        }


        private void ShowTwoCheckpoints()
        {

            // With an empty list this indexing throws. Unity's bool check skips unassigned or
            // destroyed entries.
            if (_checkpoints[_index])
            {
                _checkpoints[_index].GetComponent<MeshRenderer>().enabled = true;
                _checkpoints[_index].GetComponent<MeshRenderer>().material = _firstCheckpoint;
            }
            // Index + 1 is checked against Count first, so the last checkpoint is shown alone.
            if ((_index + 1 < _checkpoints.Count) && _checkpoints[_index + 1])
            {
                _checkpoints[_index + 1].GetComponent<MeshRenderer>().enabled = true;
                _checkpoints[_index + 1].GetComponent<MeshRenderer>().material = _secondCheckpoint;
            }

        }

        public void Next(int index)
        {
            // Example: with _index 2, Next(3) passes, while Next(2) or Next(4) is logged and
            // ignored, so repeated triggers on one checkpoint do nothing.
            if (index - 1 != _index)
            {
                Debug.Log("Checkpoint is ignored.");
                return;
            }

            // Deactivates the whole GameObject, not just its renderer.
            HideCheckpoint(_index);

            _index++;

            // _index now equals Count, so ShowTwoCheckpoints is skipped because it would index
            // past the end.
            if (_index >= _checkpoints.Count)
            {
                Debug.Log("Checkpoints is ended.");
                ActivateFinalCheckpoint();
                return;
            }
            ShowTwoCheckpoints();
        }

        private void ActivateFinalCheckpoint()
        {
            _finalCheckpoint.SetActive(true);
        }
            

        private void HideCheckpoint(int index)
        {
            _checkpoints[index].SetActive(false);
        }


    }
}
