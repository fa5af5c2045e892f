/*
 * An asset-based channel that passes a PointOfInterestType to OnEventRaised subscribers. The
 * null-conditional invoke makes raising it with no subscribers do nothing.
 */
using PointsOfInterest;
using UnityEngine;
using UnityEngine.Events;

namespace Events
{
    [CreateAssetMenu(menuName = "Events / Point of interest Type Event")]
    public class PointOfInterestChannelSO : ScriptableObject
    {
        public UnityAction<PointOfInterestType> OnEventRaised;

        public void RaiseEvent(PointOfInterestType pointOfInterestType)
        {
            OnEventRaised?.Invoke(pointOfInterestType);
        }
    }
}
