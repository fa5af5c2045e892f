/*
 * An asset-based channel with no payload; RaiseEvent calls every OnEventRaised subscriber, or does
 * nothing if none exist.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Events
{
    [CreateAssetMenu(menuName = "Events / Void Event")]
    public class VoidEventChannelSO : ScriptableObject
    {
        public UnityAction OnEventRaised;
        public void RaiseEvent()
        {
            OnEventRaised?.Invoke();
        }
    }
}
