/*
 * Base for the points of interest. Each subclass supplies Visited, which the player's trigger
 * calls.
 */
using UnityEngine;

namespace PointsOfInterest
{
    public abstract class PointOfInterest : MonoBehaviour, IPointOfInterest
    {
        public abstract void Visited();
    }
}
