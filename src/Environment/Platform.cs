/*
 * Holds the grid coordinates and area tag that SpawnManager gives each spawned platform.
 */
using System;
using PointsOfInterest;
using UnityEngine;

namespace Environment
{
    public class Platform : MonoBehaviour
    {
        public string Area { get; set; }
        public PlatformCoordinates Coordinates { get; set; }
    }
}
