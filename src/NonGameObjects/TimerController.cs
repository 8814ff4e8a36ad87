/*
 * Keeps a list of one-shot or repeating callbacks timed against TimeManager.CurrentTime.
 * SubscribeTimer returns the timer object, which is the handle needed for UnsubscribeTimer.
 * Update, called each frame, fires every due timer. Pause stops firing, and Unpause shifts each
 * start time forward by the paused span, so intervals resume where they stopped.
 */
using System;
using System.Collections.Generic;

using FlatRedBall;


namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class TimerController
    {

        #region Subclasses & Delegates

        public class classTimer
        {

            public delTimerFinished delHandler;
            public double dTimeOfSubscription;
            public double dInterval;
            public bool bRepeat;

            //Primary constructor
            public classTimer(delTimerFinished delHandlerToSet, double dIntervalToSet, bool bShouldRepeat)
            {
                delHandler = delHandlerToSet;
                // The interval is measured from the moment the timer is constructed.
                dTimeOfSubscription = TimeManager.CurrentTime;
                dInterval = dIntervalToSet;
                bRepeat = bShouldRepeat;
            }

        }

        public delegate void delTimerFinished();

        #endregion



        #region Constructors, Resetters, Modifiers

        private bool bIsPaused;
        private double dTimeOfPause;


        //Constructors overloads
        public TimerController()
        {
            bIsPaused = false;
            lstTimers = new List<classTimer>();
        }

        public void Reset()
        {
            lstTimers.Clear();
            bIsPaused = false;
        }



        public classTimer SubscribeTimer(delTimerFinished delHandler, double dIntervalToSet, bool bShouldRepeat)
        {
            classTimer objNewTimer = new classTimer(delHandler, dIntervalToSet, bShouldRepeat);
            lstTimers.Add(objNewTimer);
            return objNewTimer;
        }

        public void UnsubscribeTimer(classTimer objTimerToDelete)
        {
            // Removing a timer that is not in the list, such as a one-shot that has already fired,
            // does nothing.
            lstTimers.Remove(objTimerToDelete);
        }

        #endregion

        #region Update & Control

        private List<classTimer> lstTimers;

        public void Update()
        {
            if (!bIsPaused)
            {
                // The loop runs over a copy, so handlers can subscribe or unsubscribe during it. A
                // due timer removed by an earlier handler in the same pass still fires.
                classTimer[] arrTimers = new classTimer[lstTimers.Count];
                lstTimers.CopyTo(arrTimers);

                foreach (classTimer objTimer in arrTimers)
                {
                    // The test is strict. A timer subscribed at 10.0 with a 0.5 interval fires on
                    // the first update after 10.5.
                    if (TimeManager.CurrentTime > objTimer.dTimeOfSubscription + objTimer.dInterval)
                    {
                        if (objTimer.bRepeat)
                        {
                            // A repeating timer restarts from the current time, not from its due
                            // time, so lateness accumulates. Checked at 11.03 with interval 1, it
                            // is next due after 12.03.
                            objTimer.dTimeOfSubscription = TimeManager.CurrentTime;
                        }
                        else
                        {
                            // A one-shot timer is removed before its handler runs, so the handler
                            // can resubscribe without being removed again.
                            lstTimers.Remove(objTimer);
                        }

                        objTimer.delHandler.Invoke();
                        // A handler that pauses the controller stops the remaining timers in this
                        // pass.
                        if (bIsPaused)
                        {
                            break;
                        }
                    }
                }
            }

        }

        public void Pause()
        {
            if (!bIsPaused)
            {
                bIsPaused = true;
                dTimeOfPause = TimeManager.CurrentTime;
            }
        }

        public void Unpause()
        {
            if (bIsPaused)
            {
                // For a 3 s pause, a timer subscribed at 10 with interval 5 becomes due after 18
                // instead of 15.
                double dIntervalOfPause = TimeManager.CurrentTime - dTimeOfPause;
                foreach (classTimer objTimer in lstTimers)
                {
                    objTimer.dTimeOfSubscription += dIntervalOfPause;
                }

                bIsPaused = false;
            }


        }

        #endregion
    }
}
