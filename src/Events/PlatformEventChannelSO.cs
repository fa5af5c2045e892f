/*
 * A ScriptableObject channel that passes a platform and an edge tag to OnEventRaised subscribers.
 * With no subscribers, raising it does nothing.
 */
using Environment;
using UnityEngine;
using UnityEngine.Events;

namespace Events
{
    [CreateAssetMenu(menuName = "Events / Platform Event")]
    public class PlatformEventChannelSO : ScriptableObject
    {
        public UnityAction<Platform,string> OnEventRaised;

        public void RaiseEvent(Platform platform, string boxTag)
        {
            OnEventRaised?.Invoke(platform,boxTag);
        }
    }
}
