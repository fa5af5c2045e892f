using Constants;
using Events;
using UnityEngine;

namespace PointsOfInterest
{
    /// <summary>
    /// Wider trigger around a landmark; raises its proximity channel when the player comes near.
    /// </summary>
    public class PointOfInterestProximity : MonoBehaviour
    {
        [SerializeField] private VoidEventChannelSO onProximityEntering;

        private void OnTriggerEnter(Collider other)
        {
            if (other.tag.Equals(GameConstants.PLAYER))
            {
                onProximityEntering.RaiseEvent();
            }
        }
    }
}
