using UnityEngine;

namespace ParkingGame
{
    public class LoadingScreen : MonoBehaviour
    {
        public static LoadingScreen instance { get; private set; }

        [SerializeField]
        private GameObject loadingPanel;

        private void Awake()
        {
            // A duplicate destroys its own GameObject, and instance stays on the first.
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
        }

        public void Show()
        {
            loadingPanel.SetActive(true);
        }
    }
}
