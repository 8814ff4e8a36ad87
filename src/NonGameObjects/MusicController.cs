/*
 * Plays the music track as a fresh sound instance and replays it through a one-shot timer, so it
 * keeps looping while music stays enabled in Info. StartMusic does nothing if music is off or
 * already playing. StopMusic stops the instance and cancels the pending timer, and Destroy stops
 * everything.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

using FlatRedBall;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class MusicController
    {
        /// <summary>
        /// Keeps StartMusic and StopMusic from acting twice in a row.
        /// </summary>
        private Boolean bIsPlaying;
        private SoundEffectInstance objMusicInstance;
        private TimerController.classTimer objLoopTimer;

        public Boolean _IsPlaying{
            get{return bIsPlaying;}
        }

        public MusicController()
        {
            bIsPlaying = false;
            objMusicInstance = null;
        }

        public void Destroy()
        {
            StopMusic();
        }

        public void StartMusic()
        {
            if (Info.bMusic == true && bIsPlaying == false)
            {
                objMusicInstance = ContentCentre.sndMusic.CreateInstance();
                objMusicInstance.Play();
                // The 465 s delay matches the track length. The timer does not repeat, because
                // ReplayMusic subscribes a fresh one through StartMusic.
                objLoopTimer=Info.objTimerController.SubscribeTimer(ReplayMusic,465.0d,false);
                bIsPlaying = true;
            }
        }

        public void StopMusic()
        {
            if (bIsPlaying == true)
            {
                // The current instance is stopped, then dropped and collected.
                objMusicInstance.Stop();
                objMusicInstance = null;
                GC.Collect();

                Info.objTimerController.UnsubscribeTimer(objLoopTimer);

                bIsPlaying = false;
            }
        }

        void ReplayMusic()
        {
            // Stopping first clears bIsPlaying, which StartMusic requires; if music was switched
            // off in the meantime, the loop ends here.
            StopMusic();
            StartMusic();
        }
    }
}
