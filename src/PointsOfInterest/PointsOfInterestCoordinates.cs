/*
 * Component holding an integer x and y pair as public, serialized fields.
 */
using UnityEngine;

namespace PointsOfInterest
{
    public class PointsOfInterestCoordinates : MonoBehaviour
    {
        public int x;
        public int y;
    }
}
