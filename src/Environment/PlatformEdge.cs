/*
 * When the player enters this edge's trigger, raises the platform-change event with the parent
 * Platform and this edge's direction tag. It then disables the capsule collider so this edge
 * raises the event only once.
 */
using Constants;
using Events;
using UnityEngine;

namespace Environment
{
    public class PlatformEdge : MonoBehaviour
    {
        [SerializeField] private PlatformEventChannelSO onChangingPlatform;
        [SerializeField] private CapsuleCollider capsuleCollider;
        [SerializeField] private BoxCollider boxCollider;

        private void OnTriggerEnter(Collider other)
        {
            if (other.tag.Equals(GameConstants.PLAYER))
            {
                
                Platform currentPlatform = GetComponentInParent<Platform>();

                onChangingPlatform.RaiseEvent(currentPlatform, this.tag);
            
                //Need to avoid multiple spawn of platform
                capsuleCollider.enabled = false;
            }
        }
    }
}
