/*
 * Reports a visit by raising its assigned channel with PointOfInterestType.Tomba each time Visited
 * is called.
 */
using Constants;
using Events;
using UnityEngine;

namespace PointsOfInterest
{
    public class Tomba : PointOfInterest
    {
        [SerializeField] private PointOfInterestChannelSO tombaVisitedEvent;

        public override void Visited()
        {
            tombaVisitedEvent.RaiseEvent(PointOfInterestType.Tomba);
        }
    }
}
