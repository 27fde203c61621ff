/*
 * Plays one audio clip on an AudioSource it adds to its own game object, with two-second volume
 * tweens, and raises PlayCompleted when playback ends. SetParameters loads the clip and records
 * its length; for non-looping clips Update adds up frame time while playing and ends playback once
 * the total reaches that length, while Stop ends it at once. The game object's name carries a
 * "[Play]" or "[Pause]" prefix during those states.
 */
using System;
using UnityEngine;

namespace EscapeEngine
{
    public class SoundHandler : MonoBehaviour
    {
        private float clipLength;
        private float timeCounter;

        private AudioSource audio;

        private bool isAudioPlaying;

        public event Action<object> PlayCompleted;

        private string _name;

        void Awake()
        {
            // Creating the audio object
            audio = gameObject.AddComponent<AudioSource>();
            // Cached so the state prefixes added in Play and Pause can be stripped again.
            _name = this.name;
        }

        public void SetParameters(AudioParameters parameters)
        {
            audio.clip = parameters.clip;
            clipLength = parameters.clip.length;
            audio.volume = parameters.volume;
            audio.loop = parameters.loop;
        }

        void Update()
        {
            // Looping clips are never counted, so only Stop ends them; paused time is not counted
            // because Pause clears the flag.
            if (isAudioPlaying && !audio.loop)
            {
                timeCounter += Time.deltaTime;
                if (timeCounter >= clipLength)
                {
                    FinishPlaying();
                }
            }
        }

        public void Play()
        {
            // A destroyed component or AudioSource converts to false, so calls after destruction
            // do nothing.
            if (audio && this)
            {
                isAudioPlaying = true;
                audio.Play();

                // Fades to full volume whatever SetParameters set, e.g. 0.5 rises to 1 over 2
                // seconds; after a Pause fade-out the volume is 0, so Resume fades back in.
                if (audio.volume < 1.0f)
                {
                    FadeIn();
                }

                gameObject.name = "[Play] " + _name;
            }
        }

        public void Pause()
        {
            if (audio && this)
            {
                isAudioPlaying = false;
                FadeOut();

                gameObject.name = "[Pause] " + _name;
            }
        }

        public void Stop()
        {
            if (audio && this)
            {
                audio.Stop();
                // Raises PlayCompleted even if nothing was playing.
                FinishPlaying();
            }
        }

        public void Resume()
        {
            Play();
        }

        private void FinishPlaying()
        {
            isAudioPlaying = false;
            timeCounter = 0.0f;
            gameObject.name = _name;
            OnPlayCompleted();
        }

        private void FadeIn()
        {
            if (!Go.instance) return;

            var tweenProperty = new FloatTweenProperty("volume", 1);
            var config = new GoTweenConfig();
            config.setIterations(1)
                  .addTweenProperty(tweenProperty);
            var tween = new GoTween(audio, 2, config);
            Go.addTween(tween);
        }

        private void FadeOut()
        {
            if (!Go.instance) return;

            var tweenProperty = new FloatTweenProperty("volume", 0);
            var config = new GoTweenConfig();
            config.setIterations(1)
                  .addTweenProperty(tweenProperty);
            // Pauses the source only if no Play came during the two-second fade.
            config.onComplete(originalTween => CheckEndFadeOut());
            var tween = new GoTween(audio, 2, config);
            Go.addTween(tween);
        }

        private void CheckEndFadeOut()
        {
            if (isAudioPlaying) return;

            audio.Pause();
        }

        private void OnPlayCompleted()
        {
            if (PlayCompleted != null)
                PlayCompleted(this);
        }

        void OnDestroy()
        {
            // The fade tweens target the audio source.
            Go.killAllTweensWithTarget(audio);
        }
    }
}
