/*
 * Moves a Rigidbody player from the horizontal and vertical input axes. Update reads input, sets
 * the speed and animation flags, and rotates the player toward the input direction. FixedUpdate
 * then moves the body along its facing by the input's magnitude. Because movement always follows
 * transform.forward, the turn made in Update decides the direction of travel.
 */
using UnityEngine;

namespace Player
{
    public class PlayerMovement : MonoBehaviour
    {
        /// <summary>
        /// Overwritten in every GetInput call, so its inspector value matters only until the first
        /// Update.
        /// </summary>
        [SerializeField] private float speed = 3f;
        [SerializeField] private float turnSpeed = 360f;
        /// <summary>
        /// Added to walkSpeed while Run is held. With the defaults, 2 + 4 gives 6.
        /// </summary>
        [SerializeField] private float sprintSpeed = 4f;
        [SerializeField] private float walkSpeed = 2f;

        private Vector3 _movementInputValue;
        private Rigidbody _rigidbody;
        private PlayerAnimation _playerAnimation;

        private void Awake()
        {
            _rigidbody = GetComponent<Rigidbody>();
            _playerAnimation = GetComponent<PlayerAnimation>();
        }

        private void Update()
        {
            GetInput();
            Turn();
        }

        private void FixedUpdate()
        {
            Move();
        }

        private void Turn()
        {
            if (_movementInputValue != Vector3.zero)
            {
                var position = transform.position;
                var rotation = Quaternion.LookRotation(position + _movementInputValue - position, Vector3.up);
                // RotateTowards caps the turn at turnSpeed degrees per second. For example, 360 at
                // 60 fps gives at most 6 degrees a frame.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, turnSpeed * Time.deltaTime);
            }
        }

        private void Move()
        {
            // Time.deltaTime inside FixedUpdate returns the fixed timestep. At speed 2 with full
            // input on one axis and a 0.02 s step, each step moves 0.04 units.
            _rigidbody.MovePosition(_rigidbody.position +
                                    transform.forward * (_movementInputValue.magnitude * speed * Time.deltaTime));
        }

        private void GetInput()
        {
            if (Input.GetButton("Run"))
            {
                speed = walkSpeed + sprintSpeed;
            }
            else
            {
                speed = walkSpeed;
            }
            _movementInputValue = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));

            if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
            {
                if (Input.GetButton("Run"))
                {
                    _playerAnimation.Run();
                }
            }
            // With input and Run held, Run is set and Walk is left as it was. With input and no
            // Run, Run is cleared and Walk is set. With no input, both are cleared.
            if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
            {
                if (!Input.GetButton("Run"))
                {
                    _playerAnimation.StopRun();
                    _playerAnimation.Walk();
                }
            }
            else
            {
                _playerAnimation.StopWalk();
                _playerAnimation.StopRun();
            }
        }
    }
}
