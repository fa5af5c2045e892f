/*
 * Exposes the Animator's Walk and Run bool parameters through four setters. The names are hashed
 * once, into static fields.
 */
using UnityEngine;

namespace Player
{
    public class PlayerAnimation : MonoBehaviour
    {
        private static readonly int WalkHash = Animator.StringToHash("Walk");
        private static readonly int RunHash = Animator.StringToHash("Run");

        public Animator anim;

        public void StopWalk()
        {
            anim.SetBool(WalkHash, false);
        }

        public void Walk()
        {
            anim.SetBool(WalkHash, true);
        }
        public void Run()
        {
            anim.SetBool(RunHash, true);
        }

        public void StopRun()
        {
            anim.SetBool(RunHash, false);
        }
    }
}
