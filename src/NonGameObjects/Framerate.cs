/*
 * Counts update calls and draw calls and publishes per-second totals. ReportUpdate runs once per
 * update and ReportDraw once per draw; only ReportUpdate measures time and closes the window for
 * both counters.
 */
using FlatRedBall;


namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class Framerate
    {
        private int iFrameRateUpdate;
        private int iFrameRateDraw;
        private int iFrameCountUpdate;
        private int iFrameCountDraw;
        /// <summary>
        /// Seconds accumulated since the last publish.
        /// </summary>
        private float fElapsedTime;

        #region Properties

        public int FramerateUpdate
        {
            get { return iFrameRateUpdate; }
        }

        public int FramerateDraw
        {
            get { return iFrameRateDraw; }
        }

        #endregion


        public void ReportUpdate()
        {
            iFrameCountUpdate++;
            fElapsedTime += TimeManager.SecondDifference;

            // The window closes on the first update past one second. Resetting to 0 drops the
            // overshoot, so 61 updates over 1.02 s report 61.
            if (fElapsedTime > 1)
            {
                fElapsedTime = 0;
                iFrameRateUpdate = iFrameCountUpdate;
                iFrameCountUpdate = 0;

                iFrameRateDraw = iFrameCountDraw;
                iFrameCountDraw = 0;
            }
        }

        public void ReportDraw()
        {
            iFrameCountDraw++;
        }

        
    }
}
