/*
 * When the player enters this trigger, reads the first run of digits in the object's name and
 * passes it to the parent's CheckpointManager as the checkpoint number.
 */
using UnityEngine;
using System.Text.RegularExpressions;

namespace ParkingGame
{
    public sealed class TriggerAction : MonoBehaviour
    {
        private int num;

        private CheckpointManager _checkpointManager;

        private void Awake()
        {
            _checkpointManager = transform.parent.GetComponent<CheckpointManager>();

            if (_checkpointManager == null)
            {
                Debug.Log("Checkmanager can't be found!");
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.tag == "Player")
            {
                // Example: "Checkpoint12" gives 12. A name with no digits gives an empty match,
                // TryParse fails, and num becomes 0.
                string temp = Regex.Match(name, @"\d+").Value;
                try
                {
                    int.TryParse(temp, out num);
                }
                catch { }

                _checkpointManager.Next(num);
            }
        }
    }
}
