/*
 * Makes the rig follow a target across the horizontal plane and zooms an orthographic child camera
 * with the scroll wheel. Awake caches the camera and Start records whether a target was assigned;
 * SetTarget can supply one later. FixedUpdate eases the rig toward the target's x and z, and
 * Update keeps the orthographic size between 2 and 10.
 */
using UnityEngine;

namespace Camera
{
    public class CameraControl : MonoBehaviour
    {
        [SerializeField] private float dampTime = 0.2f;
        [SerializeField] private float scale = 1;
        [HideInInspector] public Transform target;

        private Vector3 _moveVelocity;
        private Vector3 _desiredPosition;
        private UnityEngine.Camera _camera;
        /// <summary>
        /// Set in Start when no target was assigned, and cleared only by SetTarget with a non-null
        /// transform.
        /// </summary>
        private bool _isTargetNull;

        private void Start()
        {
            _isTargetNull = target == null;
        }

        /// <summary>
        /// Awake runs before Start and before any Update, so HandleZoom always finds the camera
        /// cached.
        /// </summary>
        private void Awake()
        {
            _camera = GetComponentInChildren<UnityEngine.Camera>();
        }

        /// <summary>
        /// Scroll input is read every frame in Update, so no wheel motion is lost.
        /// </summary>
        private void Update()
        {
            HandleZoom();
        }

        private void FixedUpdate()
        {
            Move();
        }

        private void Move()
        {
            if (_isTargetNull)
                return;

            Vector3 point = transform.position;
            Vector3 targetPosition = target.position;

            // The height stays the rig's own y, so only x and z follow the target.
            _desiredPosition = new Vector3(targetPosition.x, point.y, targetPosition.z);

            // SmoothDamp stores its running velocity in _moveVelocity, so the field must keep its
            // value between physics steps.
            Vector3 destination =
                Vector3.SmoothDamp(point, _desiredPosition, ref _moveVelocity, dampTime);

            transform.position = destination;
        }

        private void HandleZoom()
        {
            // Clamp tests the scaled delta, the same step as below.
            if (Input.mouseScrollDelta.y * scale + _camera.orthographicSize < 2)
            {
                _camera.orthographicSize = 2;

                return;
            }

            // Example: size 9.5, scroll 1 and scale 1 give 10.5, so the size snaps to 10 instead
            // of adding the step.
            if (Input.mouseScrollDelta.y * scale + _camera.orthographicSize > 10)
            {
                _camera.orthographicSize = 10;

                return;
            }

            _camera.orthographicSize += Input.mouseScrollDelta.y * scale;
        }

        public void SetTarget(Transform playerTransform)
        {
            target = playerTransform;

            if (target != null)
                _isTargetNull = false;
        }
    }
}
