/*
 * Reports a visit by raising its assigned channel with PointOfInterestType.CeppoDiLegno each time
 * Visited is called.
 */
using Events;
using UnityEngine;

namespace PointsOfInterest
{
    public class CeppoDiLegno : PointOfInterest
    {
        [SerializeField] private PointOfInterestChannelSO ceppoDiLegnoVisitedEvent;
        public override void Visited()
        {
            ceppoDiLegnoVisitedEvent.RaiseEvent(PointOfInterestType.CeppoDiLegno);
        }
    }
}
