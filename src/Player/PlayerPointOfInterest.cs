/*
 * On entering any trigger, calls Visited on the collider's point of interest if it has one. Other
 * colliders are ignored.
 */
using PointsOfInterest;
using UnityEngine;

namespace Player
{
    public class PlayerPointOfInterest : MonoBehaviour
    {
        private void OnTriggerEnter(Collider col)
        {
            col.GetComponent<IPointOfInterest>()?.Visited();
        }
    }
}
