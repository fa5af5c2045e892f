/*
 * An asset-based channel that passes one string to OnEventRaised subscribers, if any are attached.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Events
{
    [CreateAssetMenu(menuName = "Events / Tag Event")]
    public class TagEventChannelSO : ScriptableObject
    {
        public UnityAction<string> OnEventRaised;

        public void RaiseEvent(string tag)
        {
            OnEventRaised?.Invoke(tag);
        }
    }
}
