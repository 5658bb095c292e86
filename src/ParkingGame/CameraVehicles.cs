/*
 * Moves the garage camera between marker transforms, one per vehicle, and keeps the vehicle scroll
 * list and the garage UI in step with the chosen index. Next, Previous and GoTo set a target pose
 * and start the glide, and Update eases toward it each frame until close enough. GarageController
 * reads currentView to pick which vehicle's price and lock state to show, so every array it
 * indexes with that value needs an entry per marker.
 */
using UnityEngine;

namespace ParkingGame
{
    public class CameraVehicles : MonoBehaviour
    {
        public ScrollVehicles ScrollVehicles;
        public GarageController GarageController;
        [HideInInspector]
        public int currentView = 0;

        private Vector3 velocity = Vector3.zero;
        private float speed = 0.25f;

        private Vector3 targetPosition;
        private Quaternion targetRotation;

        private bool canLerp = false;

        private float distanceTest;
        private float distanceMax = 0.015f;

        [Space(20)]
        public Transform mainCamera;
        [Space(20)]
        public Transform[] positions;

        void Start()
        {
            SetView();
        }

        void Update()
        {
            if (canLerp)
            {
                // Position uses SmoothDamp with a 0.25 s smooth time, while rotation moves a fixed
                // quarter of the remaining angle each frame, so its pace depends on frame rate.
                mainCamera.position = Vector3.SmoothDamp(mainCamera.position, targetPosition, ref velocity, speed);
                mainCamera.rotation = Quaternion.Lerp(mainCamera.rotation, targetRotation, speed);

                distanceTest = Vector3.Distance(mainCamera.position, targetPosition);

                // The glide stops once within 0.015 units of the target, and rotation gets no
                // further updates after that.
                if (distanceTest <= distanceMax)
                {
                    canLerp = false;
                }
            }
        }

        void SetView()
        {
            // Markers only supply poses, so they are hidden; the camera keeps its scene position
            // until the first navigation call.
            foreach(Transform pos in positions)
            {
                pos.gameObject.SetActive(false);
            }
        }

        public void Next()
        {
            currentView += 1;

            if(currentView >= positions.Length)
            {
                currentView = 0;
            }

            targetPosition = positions[currentView].position;
            targetRotation = positions[currentView].rotation;
            canLerp = true;
            ScrollVehicles.SwitchView(currentView);
            GarageController.RefreshUI();
        }

        public void Previous()
        {
            currentView -= 1;

            if(currentView < 0)
            {
                currentView = positions.Length - 1;
            }

            targetPosition = positions[currentView].position;
            targetRotation = positions[currentView].rotation;
            canLerp = true;
            ScrollVehicles.SwitchView(currentView);
            GarageController.RefreshUI();
        }

        public void GoTo(int index)
        {
            currentView = index;

            if (currentView >= positions.Length)
            {
                currentView = 0;
                ScrollVehicles.SwitchView(currentView);
            }

            if (currentView < 0)
            {
                currentView = positions.Length - 1;
                ScrollVehicles.SwitchView(currentView);
            }

            targetPosition = positions[currentView].position;
            targetRotation = positions[currentView].rotation;
            canLerp = true;
            GarageController.RefreshUI();
        }

        public void ViewChanged(int index)
        {
            GoTo(index);
        }
    }
}
