/*
 * Holds the player's progress as plain flags. Setup, which must run after Instance is assigned,
 * subscribes to the visited channel so that each raised type sets its flag, and caches the
 * player's movement component. GameManager writes the area-entered properties and calls the query
 * methods to decide which borders open.
 */
using System;
using Events;
using PointsOfInterest;
using Player;
using UnityEngine;

namespace Managers
{
    /// <summary>
    /// Serializable and not a MonoBehaviour, so it lives inside its owner's serialized data and
    /// gets no Unity lifecycle calls.
    /// </summary>
    [Serializable]
    public class PlayerManager
    {
        [Header("Events")]
        [SerializeField]
        private PointOfInterestChannelSO pointOfInterestVisitedEvent;

        private PlayerMovement _playerMovement;

        [HideInInspector] public GameObject Instance { get; set; }

        private bool isBaitaVisited = false;
        private bool isCeppoDiLegnoVisited = false;
        private bool isTombaVisited = false;
        private bool isStagnoVisited = false;
        private bool isPozzoVisited = false;
        
        public bool isAreaCeppoEntered { get; set; } = false;
        public bool isAreaStagnoEntered { get; set; } = false;
        public bool isAreaTombaEntered { get; set; } = false;
        public bool isAreaBaitaEntered { get; set; } = false;

        /// <summary>
        /// Each call adds another subscription. A repeated call would set the same flags more than
        /// once.
        /// </summary>
        public void Setup()
        {
            pointOfInterestVisitedEvent.OnEventRaised += PointOfInterestVisited;
            _playerMovement = Instance.GetComponent<PlayerMovement>();
        }

        /// <summary>
        /// The flags only ever go from false to true, and nothing here resets them.
        /// </summary>
        private void PointOfInterestVisited(PointOfInterestType pointOfInterestType)
        {
            switch (pointOfInterestType)
            {
                case PointOfInterestType.Baita:
                    isBaitaVisited = true;
                    break;
                case PointOfInterestType.Pozzo:
                    isPozzoVisited = true;
                    break;
                case PointOfInterestType.Stagno:
                    isStagnoVisited = true;
                    break;
                case PointOfInterestType.Tomba:
                    isTombaVisited = true;
                    break;
                case PointOfInterestType.CeppoDiLegno:
                    isCeppoDiLegnoVisited = true;
                    break;
            }
        }

        public bool IsBaitaVisited() => isBaitaVisited;

        public bool IsPozzoVisited() => isPozzoVisited;

        public bool IsStagnoVisited() => isStagnoVisited;

        public bool IsTombaVisited() => isTombaVisited;

        /// <summary>
        /// Includes Baita. IsAll4AreaVisited, which gates area 5, leaves Baita out because Baita is
        /// spawned only after that gate opens.
        /// </summary>
        public bool IsAllAreaVisited()
        {
            return isBaitaVisited && isPozzoVisited && isStagnoVisited && isTombaVisited && isCeppoDiLegnoVisited;
        }

        public bool IsAll4AreaVisited()
        {
            return isPozzoVisited && isStagnoVisited && isTombaVisited && isCeppoDiLegnoVisited;
        }

        public bool IsCeppoDiLegnoVisited() => isCeppoDiLegnoVisited;
    }
}
