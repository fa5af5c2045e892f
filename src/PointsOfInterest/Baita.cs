/*
 * Reports a visit by raising its assigned channel with PointOfInterestType.Baita each time Visited
 * is called.
 */
using Constants;
using Events;
using UnityEngine;

namespace PointsOfInterest
{
    public class Baita : PointOfInterest
    {
        [SerializeField] private PointOfInterestChannelSO baitaVisitedEvent;
        public override void Visited()
        {
            baitaVisitedEvent.RaiseEvent(PointOfInterestType.Baita);
        }
    }
}
