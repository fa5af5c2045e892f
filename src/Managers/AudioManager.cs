/*
 * Plays audio in response to event channels, using three sources. Area-entry events swap the
 * background music, proximity events play one-shot hint sounds on the environment source, and
 * point-of-interest visits play a voice clip. Start first starts the ambience and the intro voice,
 * then subscribes all nine handlers, so an event raised before Start is not heard. The Stagno,
 * Tomba and Baita areas play an intro clip followed by a loop clip through a coroutine, while the
 * Ceppo area plays one clip directly. All music changes share backgroundMusicSource, so the
 * handler that runs last decides what plays.
 */
using System.Collections;
using Constants;
using Events;
using PointsOfInterest;
using UnityEngine;
using UnityEngine.Audio;

namespace Managers
{
    public class AudioManager : MonoBehaviour
    {
        [Header("Audio Mixer")] [SerializeField]
        private AudioMixer mixer;

        [Header("Audio Source")] [SerializeField]
        private AudioSource backgroundMusicSource;

        /// <summary>
        /// Carries the continuous ambience started in Start and also every hint one-shot.
        /// PlayOneShot mixes the hints over the ambience without replacing its clip.
        /// </summary>
        [SerializeField] private AudioSource environmentSoundEffectSource;
        /// <summary>
        /// Shared by the intro voice and every visit voice. Calling Play with a new clip restarts
        /// the source, so a line that is still speaking is cut off.
        /// </summary>
        [SerializeField] private AudioSource voiceSource;

        [Header("Audio Clips")] [SerializeField]
        private AudioClip ceppoClip;

        /// <summary>
        /// Each intro plays once and its loop clip follows when it ends. Whether the loop clip
        /// repeats depends on the loop flag of backgroundMusicSource, which this class never sets.
        /// </summary>
        [SerializeField] private AudioClip stagnoIntroClip;
        [SerializeField] private AudioClip stagnoLoopClip;
        [SerializeField] private AudioClip tombaIntroClip;
        [SerializeField] private AudioClip tombaLoopClip;
        [SerializeField] private AudioClip baitaIntroClip;
        [SerializeField] private AudioClip baitaLoopClip;

        [SerializeField] private AudioClip pozzoHintClip;
        [SerializeField] private AudioClip ceppoHintClip;
        [SerializeField] private AudioClip stagnoHintClip;
        [SerializeField] private AudioClip tombaHintClip;

        [SerializeField] private AudioClip introVoiceClip;
        [SerializeField] private AudioClip pozzoVoiceClip;
        [SerializeField] private AudioClip ceppoVoiceClip;
        [SerializeField] private AudioClip stagnoVoiceClip;
        [SerializeField] private AudioClip tombaVoiceClip;
        [SerializeField] private AudioClip baitaVoiceClip;

        [Header("Events")]
        [SerializeField]
        private VoidEventChannelSO onAreaCeppoEntering;

        [SerializeField] private VoidEventChannelSO onAreaStagnoEntering;
        [SerializeField] private VoidEventChannelSO onAreaTombaEntering;
        [SerializeField] private VoidEventChannelSO onAreaBaitaEntering;

        /// <summary>
        /// Each proximity channel maps to exactly one hint clip. Baita has no proximity channel or
        /// hint here.
        /// </summary>
        [Space] [SerializeField] private VoidEventChannelSO onPozzoProximityEntering;
        [SerializeField] private VoidEventChannelSO onCeppoProximityEntering;
        [SerializeField] private VoidEventChannelSO onStagnoProximityEntering;
        [SerializeField] private VoidEventChannelSO onTombaProximityEntering;

        [Space] [SerializeField] private PointOfInterestChannelSO pointOfInterestVisitedEvent;

        /// <summary>
        /// The environment source and the intro voice must have clips and be assigned before this
        /// runs, since Play is called on both without checks.
        /// </summary>
        private void Start()
        {
            environmentSoundEffectSource.Play();
            voiceSource.clip = introVoiceClip;
            voiceSource.Play();

            onAreaCeppoEntering.OnEventRaised += AreaCeppoEntering;
            onAreaStagnoEntering.OnEventRaised += AreaStagnoEntering;
            onAreaTombaEntering.OnEventRaised += AreaTombaEntering;
            onAreaBaitaEntering.OnEventRaised += AreaBaitaEntering;

            onPozzoProximityEntering.OnEventRaised += PlayPozzoProximitySound;
            onCeppoProximityEntering.OnEventRaised += PlayCeppoProximitySound;
            onStagnoProximityEntering.OnEventRaised += PlayStagnoProximitySound;
            onTombaProximityEntering.OnEventRaised += PlayTombaProximitySound;

            pointOfInterestVisitedEvent.OnEventRaised += OnPointOfInterestVisited;
        }

        /// <summary>
        /// Plays ceppoClip directly, with no intro part. Play replaces whatever clip the music
        /// source held.
        /// </summary>
        private void AreaCeppoEntering()
        {
            backgroundMusicSource.clip = ceppoClip;
            backgroundMusicSource.Play();
        }

        private void AreaStagnoEntering()
        {
            // Stop runs first so the old track does not overlap the intro. A coroutine still
            // running from an earlier area is stopped, so it cannot later switch the clip back.
            backgroundMusicSource.Stop();
            StopAllCoroutines();
            StartCoroutine(AreaMusicCoroutine(stagnoIntroClip, stagnoLoopClip));
        }

        private void AreaTombaEntering()
        {
            backgroundMusicSource.Stop();
            StopAllCoroutines();
            StartCoroutine(AreaMusicCoroutine(tombaIntroClip, tombaLoopClip));
        }

        private void AreaBaitaEntering()
        {
            backgroundMusicSource.Stop();
            StopAllCoroutines();
            StartCoroutine(AreaMusicCoroutine(baitaIntroClip, baitaLoopClip));
        }

        /// <summary>
        /// Only the five listed types pick a new clip. For any other value the switch leaves the
        /// previous clip in place, and Play replays it.
        /// </summary>
        private void OnPointOfInterestVisited(PointOfInterestType pointOfInterestType)
        {
            switch (pointOfInterestType)
            {
                case PointOfInterestType.Baita:
                    voiceSource.clip = baitaVoiceClip;
                    break;
                case PointOfInterestType.Pozzo:
                    voiceSource.clip = pozzoVoiceClip;
                    break;
                case PointOfInterestType.Stagno:
                    voiceSource.clip = stagnoVoiceClip;
                    break;
                case PointOfInterestType.Tomba:
                    voiceSource.clip = tombaVoiceClip;
                    break;
                case PointOfInterestType.CeppoDiLegno:
                    voiceSource.clip = ceppoVoiceClip;
                    break;
            }

            voiceSource.Play();
        }

        /// <summary>
        /// Each proximity handler plays its own hint once. Repeated triggers stack overlapping
        /// copies, because PlayOneShot does not stop earlier one-shots.
        /// </summary>
        private void PlayPozzoProximitySound()
        {
            environmentSoundEffectSource.PlayOneShot(pozzoHintClip);
        }

        private void PlayCeppoProximitySound()
        {
            environmentSoundEffectSource.PlayOneShot(ceppoHintClip);
        }

        private void PlayStagnoProximitySound()
        {
            environmentSoundEffectSource.PlayOneShot(stagnoHintClip);
        }

        private void PlayTombaProximitySound()
        {
            environmentSoundEffectSource.PlayOneShot(tombaHintClip);
        }

        /// <summary>
        /// Sets the intro clip, then waits inside PlayIntro until the source stops, then switches
        /// to the loop clip and plays it. Yielding the nested PlayIntro makes this coroutine resume
        /// only after PlayIntro has finished.
        /// </summary>
        IEnumerator AreaMusicCoroutine(AudioClip intro, AudioClip loop)
        {
            backgroundMusicSource.clip = intro;
            yield return PlayIntro();
            backgroundMusicSource.clip = loop;
            backgroundMusicSource.Play();
        }

        /// <summary>
        /// Polls isPlaying once per frame. If the source's loop flag is on, the intro never stops,
        /// and the loop clip never starts.
        /// </summary>
        IEnumerator PlayIntro()
        {
            backgroundMusicSource.Play();
            // The wait also ends if something else stops the source, and the loop clip then starts
            // early.
            while (backgroundMusicSource.isPlaying)
                yield return null;
        }
    }
}
