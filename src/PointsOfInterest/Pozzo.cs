/*
 * Reports a visit by raising its assigned channel with PointOfInterestType.Pozzo each time Visited
 * is called.
 */
using Constants;
using Events;
using UnityEngine;

namespace PointsOfInterest
{
    public class Pozzo : PointOfInterest
    {
        [SerializeField] private PointOfInterestChannelSO pozzoVisitedEvent;
        public override void Visited()
        {
            pozzoVisitedEvent.RaiseEvent(PointOfInterestType.Pozzo);
        }
    }
}
