/*
 * Declares the Visited callback for points of interest and the enum of their kinds.
 */
using Environment;
using UnityEngine;

namespace PointsOfInterest
{
    public interface IPointOfInterest
    {
        void Visited();
    }

    public enum PointOfInterestType
    {
        Pozzo,
        Stagno,
        CeppoDiLegno,
        Tomba,
        Baita
    }
}
