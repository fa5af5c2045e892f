/*
 * Reports a visit by raising its assigned channel with PointOfInterestType.Stagno each time
 * Visited is called.
 */
using Constants;
using Events;
using UnityEngine;

namespace PointsOfInterest
{
    public class Stagno : PointOfInterest
    {
        [SerializeField] private PointOfInterestChannelSO stagnoVisitedEvent;
        public override void Visited()
        {
            stagnoVisitedEvent.RaiseEvent(PointOfInterestType.Stagno);
        }
    }
}
